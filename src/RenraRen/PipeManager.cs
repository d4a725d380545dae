/*
 * Client end of a named-pipe channel that forwards text messages to the main form. Construction
 * connects the pipe and opens two named auto-reset events: name + "Main" for incoming data and
 * name + "Child" for outgoing data. It also creates a worker thread, which Run starts. On each
 * signal of the incoming event, the thread reads one message and hands it to Form1.SetCurrentModel
 * on the UI thread. Stop sets the exit flag and signals that same event, so the waiting thread
 * wakes, closes the pipe and both events, and ends.
 */
using System;
using System.Text;
using System.IO.Pipes;
using System.Threading;

namespace RenraRen
{
    class PipeManager
    {

        private NamedPipeClientStream _pipe;
        private EventWaitHandle _readEvent;
        private EventWaitHandle _writeEvent;
        private Thread _thread;
        private Form1 _form;
        private bool _isNeedExit = false;
        internal PipeManager(string name, Form1 form)
        {
            this.CreatePipe(name);
            this.CreateEvents(name);
            this.CreateThreadRoutine();
            _form = form;
        }
        internal void Run()
        {
            _thread.Start(this);
        }
        internal void Stop()
        {
            this.IsNeedExit = true;
            _readEvent.Set();
        }
        private void CreateThreadRoutine()
        {
            _thread = new Thread(new ParameterizedThreadStart(ThreadProc));
        }

        private void CreateEvents(string name)
        {
            _readEvent = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Main");
	        _writeEvent = new EventWaitHandle(false, EventResetMode.AutoReset, name + "Child");
        }


        private void CreatePipe(string pipeName)
        {
            // Connect with no timeout blocks until a server with this pipe name is available on
            // the local machine.
            _pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous, System.Security.Principal.TokenImpersonationLevel.None);
            _pipe.Connect();
        }
	    public static void ThreadProc(object data)
        {
            PipeManager _this = data as PipeManager;

            if (_this == null)
            {
                return;
            }

            while (true)
            {
                bool success = _this._readEvent.WaitOne();
                if (_this.IsNeedExit)
                {
                    // Stop has been called: the pipe and the events are released here.
                    _this._pipe.Close();
                    _this._readEvent.Close();
                    _this._writeEvent.Close();
                    return;
                }

                if (!success)
                {
                    break;
                }

                _this.ReceiveMessage();
            }
        }

        private void ReceiveMessage()
        {
            string message = this.ReadFromPipe();
            // Invoke runs SetCurrentModel on the form's thread and holds this worker until it
            // returns.
            _form.Invoke(new Form1.SetCurrentModelDelegate(_form.SetCurrentModel), message);
        }


        private bool WriteToPipe(string message)
	    {
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            Byte[] buffer = encoder.GetBytes(message);

            _pipe.Write(buffer, 0, buffer.Length);
			// Signalling the Child event tells the peer that bytes are waiting in the pipe.
			_writeEvent.Set();

            return (true);
        }

        /// <summary>
        /// Takes one read of at most 4096 bytes and strips trailing zero bytes before ASCII
        /// decoding. For example, "abc" followed by five zeros yields "abc", and a read of nothing
        /// or only zeros returns an empty string.
        /// </summary>
        private string ReadFromPipe()
        {
            Byte[] buffer = new Byte[4096];
            int count = _pipe.Read(buffer, 0, buffer.Length);

            for (; (count > 0) && (buffer[count - 1] == 0); count--)
            {
            }

            if (count < 1)
            {
                return "";
            }

            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            return encoder.GetString(buffer, 0, count);
        }
        public bool IsNeedExit
        {
            get
            {
                return _isNeedExit;
            }
            set
            {
                _isNeedExit = value;
            }
        }
    }
}
