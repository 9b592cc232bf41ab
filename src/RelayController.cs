using System;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;

namespace CheckInClient
{
    class RelayController
    {
        private SerialPort serialPort;
        private System.Timers.Timer tmr;
        /// <summary>
        /// Static, so the busy check covers every RelayController instance and only one switching
        /// cycle runs across the application at a time.
        /// </summary>
        private static bool portBusy = false;


        public void cycleRelay(string comPortName, int relayNumber, double relayTriggerTime)
        {
            if (portBusy)
            {
                Program.writeLog("Port is busy");
                return;
            }

            // Set up port parameters straight away as they are unlikely to change between cycles
            serialPort = new SerialPort(comPortName, 9600, Parity.None, 8, StopBits.One);
            Program.writeLog("Created new port");


            if (serialPort.IsOpen)
            {
                MessageBox.Show("Trying to open already opened serial port. Please contact Landeza Support.");
                Program.writeLog("Port already open");
                return;
            }

            try
            {
                serialPort.Open();
                Program.writeLog("Opened serialport" + comPortName);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error occured while opening serialport: [" + comPortName + "]. Error message: " + ex.Message);
                return;
            }

            try
            {
                // Set only after the port opened, so a failed open leaves the flag clear and the
                // next cycle can try again.
                portBusy = true;
                // Turn on relay
                writeCommand(relayNumber, true);
                Program.writeLog("Written command -> relay set to TRUE");

                tmr = new System.Timers.Timer();
                // Converts seconds to milliseconds, e.g. 2.5 seconds gives 2500 ms.
                tmr.Interval = relayTriggerTime * 1000;
                tmr.Elapsed += new ElapsedEventHandler(
                    (object sender, System.Timers.ElapsedEventArgs eventArgs) =>
                    {
                        // The timer repeats by default, so it is stopped first to send the off
                        // command only once. Elapsed runs on a thread-pool thread, not the UI
                        // thread.
                        tmr.Enabled = false;
                        try
                        {
                            writeCommand(relayNumber, false);
                        }
                        finally
                        {
                            // Releases the port and clears portBusy, which lets the next cycle
                            // start, also when the off command could not be written.
                            Dispose();
                        }
                        Program.writeLog("Timer elapsed, relay set to FALSE, port disposed");

                    }
                );
                tmr.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error occured while writing to serialport: [" + serialPort.PortName + "]. Error message: " + ex.Message);
                Program.writeLog("Error occured while writing to serialport");
                // Also clears portBusy, so a failed write does not block later cycles.
                Dispose();
                return;
            }

            Program.writeLog("End of cyclerelay!");
        }

        public void checkPort(string port)
        {
        }

        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            Program.writeLog("Dispose(true)");
            if (disposing)
            {
                Program.writeLog("Disposing");
                // Dispose managed resources.
                if (serialPort != null)
                {
                    serialPort.Dispose();
                    serialPort = null;
                    // The flag is cleared only when there was a port to dispose.
                    portBusy = false;
                    Program.writeLog("Serialport disposed and null");
                }
            }
        }

        // Writes command to device
        private void writeCommand(int relayNumber, bool on)
        {
            Program.writeLog("Writecommand");
            // The frame is FF, the channel, then 01 or 00, e.g. channel 3 on sends FF 03 01.
            // Convert.ToByte throws OverflowException for channels outside 0 to 255.
            byte command;
            if (on == true)
            {
                // 01 for on
                command = 0x01;
            }
            else
            {
                // 00 for off
                command = 0x00;
            }

            // First byte is FF, the channel number, and then 01 for on or 00 for off
            serialPort.Write(new byte[] { 0xFF, Convert.ToByte(relayNumber), command }, 0, 3);
            Program.writeLog("Serialport.write()");
        }
    }
}
