/*
 * Runs a small HTTP server on localhost for the point of sale and writes receipts to a serial
 * printer. Start keeps the API client, opens the HttpListener and hands it to a background thread
 * running Listen. Listen takes one request at a time and passes it to HandleRequest, which reads
 * the JSON body and routes on the path. StartPrinting is the separate step that writes finished
 * bytes to a COM port. Stop closes the listener, which ends the Listen loop.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Threading;
using System.Web.Script.Serialization;
using CheckInClient.src.API;
using CheckInClient.src.PrinterHandler;

namespace CheckInClient
{
    /// <summary>
    /// Receives the point of sale requests on localhost and prints them on the serial receipt
    /// printer: a POST to /receipt, /printout or /eventreceipt with a JSON body.
    /// </summary>
    class PointOfSaleListener
    {
        private static PointOfSaleListener singleton_instance = null;
        private HttpListener listener;
        /// <summary>
        /// Kept from Start so each /eventreceipt request builds its handler with the same client.
        /// </summary>
        private LandezaApi api;

        private PointOfSaleListener() { }

        public static PointOfSaleListener Instance
        {
            get
            {
                if (singleton_instance == null)
                {
                    singleton_instance = new PointOfSaleListener();
                }
                return singleton_instance;
            }
        }

        /// <summary>
        /// The event receipts are looked up through the given API client.
        /// </summary>
        public void Start(int port, LandezaApi api)
        {
            this.api = api;
            listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Thread listenerThread = new Thread(Listen);
            // A background thread does not keep the process alive after Application.Exit.
            listenerThread.IsBackground = true;
            // The listener is passed in rather than read from the field, because Stop sets the
            // field to null while the loop may still run.
            listenerThread.Start(listener);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
        }

        private void Listen(object state)
        {
            HttpListener httpListener = (HttpListener)state;
            // Requests are handled one after another on this thread, so a slow print delays the
            // next request.
            while (httpListener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = httpListener.GetContext();
                }
                catch (Exception)
                {
                    // Stop closed the listener.
                    return;
                }
                HandleRequest(context);
            }
        }

        private void HandleRequest(HttpListenerContext context)
        {
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding))
                {
                    body = reader.ReadToEnd();
                }
                // DeserializeObject yields dictionaries and arrays, so input is indexed by JSON
                // field name, as in input["event_participant_id"].
                dynamic input = new JavaScriptSerializer().DeserializeObject(body);
                Program.writeLog("Point of sale request: " + context.Request.Url.AbsolutePath);
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/receipt":
                        PointOfSaleReceipt.Instance.createReceipt(input);
                        break;
                    case "/printout":
                        PointOfSaleReceipt.Instance.createPrintout(input);
                        break;
                    case "/eventreceipt":
                        new PrintEventReceiptHandler(api).HandleEventParticipantID(Convert.ToInt32(input["event_participant_id"]));
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        break;
                }
            }
            catch (Exception e)
            {
                Program.writeLog("Failed to handle the point of sale request " + context.Request.Url + ": " + e.ToString());
                context.Response.StatusCode = 500;
            }
            // Closing the response sends the status, 200 unless set above, and runs for every
            // request so the caller is never left waiting.
            context.Response.Close();
        }

        /// <summary>
        /// Opens the port, writes the bytes and closes it again.
        /// </summary>
        public void StartPrinting(byte[] data, string comPortName)
        {
            // 9600 baud, 8 data bits, no parity, one stop bit; the using block closes the port
            // after the write so the next print can open it.
            using (SerialPort serialPort = new SerialPort(comPortName, 9600, Parity.None, 8, StopBits.One))
            {
                serialPort.Open();
                serialPort.Write(data, 0, data.Length);
                Program.writeLog("Printed " + data.Length + " bytes on " + comPortName);
            }
        }
    }
}
