// Stand-in for the host 3D program's end of the pipe. The host creates the pipe and the
// "<name>Main" / "<name>Child" events that PipeManager opens, and writes a message naming the
// current model's session archive, then sets "<name>Main". Named events are process-local under
// Mono, so this runs the program's own entry point in its own process, with the pipe name, and
// sends each line of its standard input as one message (for example Archives\car.lwa).
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading;

static class lwhost
{
    [STAThread]
    static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "lwhost";
        NamedPipeServerStream pipe = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        EventWaitHandle message = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Main");
        EventWaitHandle written = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Child");

        Thread host = new Thread(delegate ()
        {
            pipe.WaitForConnection();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                byte[] text = Encoding.ASCII.GetBytes(line.Trim());
                pipe.Write(text, 0, text.Length);
                pipe.Flush();
                message.Set();
            }
        });
        host.IsBackground = true;
        host.Start();

        typeof(RenraRen.Form1).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { name } });
        GC.KeepAlive(written);
    }
}
