// Stand-in for the DataReceived event of a serial port, which Windows raises when bytes arrive and
// Mono's SerialPort never does. Starts the program, with its own config file, and raises
// Reader_Serial's own handler for each open card reader port that has bytes waiting.
// Usage, from the program's folder: mono SerialEvents.exe CheckInClient.exe
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;

class SerialEvents
{
    [STAThread]
    static void Main(string[] args)
    {
        string program = Path.GetFullPath(args.Length > 0 ? args[0] : "CheckInClient.exe");
        AppDomainSetup setup = new AppDomainSetup();
        setup.ApplicationBase = Path.GetDirectoryName(program);
        setup.ConfigurationFile = program + ".config";
        AppDomain domain = AppDomain.CreateDomain(Path.GetFileName(program), null, setup);
        // The poller is made inside the program's domain, where it starts polling.
        domain.CreateInstanceFrom(typeof(SerialEvents).Assembly.Location, "SerialEvents");
        domain.ExecuteAssembly(program);
    }

    public SerialEvents()
    {
        Thread poller = new Thread(() =>
        {
            List<SerialPort> ports = null;
            MethodInfo handler = null;
            object reader = null;
            while (true)
            {
                Thread.Sleep(100);
                if (ports == null)
                {
                    Assembly program = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "CheckInClient");
                    if (program == null) continue;
                    Type type = program.GetType("CheckInClient.Reader_Serial");
                    ports = (List<SerialPort>)type.GetField("ComPorts").GetValue(null);
                    handler = type.GetMethod("comPort_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance);
                    reader = type.GetProperty("Instance").GetValue(null);
                }
                foreach (SerialPort port in ports.ToArray())
                {
                    try
                    {
                        if (port.IsOpen && port.BytesToRead > 0)
                        {
                            handler.Invoke(reader, new object[] { port, null });
                        }
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                    }
                }
            }
        });
        poller.IsBackground = true;
        poller.Start();
    }
}
