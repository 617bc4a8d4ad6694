using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

/// <summary>
/// Stand-in for what Mono lacks: Mono's System.IO.Ports.SerialPort never raises DataReceived.
/// It is built into the program off Windows only (see CanMonitor.csproj). In the global namespace
/// it is the SerialPort that MainForm names, and while a handler is attached and the port is open,
/// a background thread raises DataReceived whenever bytes are waiting, as the framework does.
/// </summary>
public class SerialPort : System.IO.Ports.SerialPort
{
	private SerialDataReceivedEventHandler dataReceived;

	private Thread watcher;

	public SerialPort(string portName, int baudRate) : base(portName, baudRate)
	{
	}

	public new event SerialDataReceivedEventHandler DataReceived
	{
		add
		{
			lock (this)
			{
				dataReceived += value;
				if (watcher == null)
				{
					watcher = new Thread(Watch);
					watcher.IsBackground = true;
					watcher.Start();
				}
			}
		}
		remove
		{
			lock (this)
			{
				dataReceived -= value;
			}
		}
	}

	private void Watch()
	{
		SerialDataReceivedEventArgs args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
		while (true)
		{
			SerialDataReceivedEventHandler handler;
			lock (this)
			{
				handler = dataReceived;
				if (handler == null || !IsOpen)
				{
					watcher = null;
					return;
				}
			}
			bool waiting = false;
			try
			{
				waiting = BytesToRead > 0;
			}
			catch
			{
			}
			if (waiting)
			{
				handler(this, args);
			}
			else
			{
				Thread.Sleep(10);
			}
		}
	}
}
