using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace ixvevo.Weather
{
    /// <summary>
    /// Keeps one running instance per user session. A named mutex tells the first start from a
    /// later one; a later start hands its arguments to the first over an IPC channel and ends, and
    /// the first brings its window forward and raises ArgsRecieved.
    /// </summary>
    public class SingleInstance
    {
        public delegate void ArgsHandler(string[] args);

        public event ArgsHandler ArgsRecieved;

        private const string ReceiverName = "SingleInstance";
        private readonly Guid _guid;
        private Mutex _mutex;
        private Dispatcher _dispatcher;
        private Func<Window> _showWindow;

        public SingleInstance(Guid guid)
        {
            _guid = guid;
        }

        public void Run(Func<Window> showWindow, string[] args)
        {
            _showWindow = showWindow;
            string channelName = _guid.ToString();
            bool isFirst;
            _mutex = new Mutex(true, channelName, out isFirst);
            if (isFirst)
            {
                _dispatcher = Dispatcher.CurrentDispatcher;
                ChannelServices.RegisterChannel(new IpcServerChannel(channelName), false);
                RemotingServices.Marshal(new ArgsReceiver(this), ReceiverName);
            }
            else
            {
                ChannelServices.RegisterChannel(new IpcClientChannel(), false);
                ArgsReceiver first = (ArgsReceiver)Activator.GetObject(typeof(ArgsReceiver),
                    "ipc://" + channelName + "/" + ReceiverName);
                first.Receive(args);
                Environment.Exit(0);
            }
        }

        public void setWin(Window win)
        {
            _showWindow = () => win;
        }

        private void BringForward(string[] args)
        {
            _dispatcher.BeginInvoke(new Action(delegate
            {
                Window window = _showWindow();
                if (window != null)
                {
                    if (window.WindowState == WindowState.Minimized)
                    {
                        window.WindowState = WindowState.Normal;
                    }
                    window.Activate();
                }
                ArgsHandler handler = ArgsRecieved;
                if (handler != null)
                {
                    handler(args);
                }
            }));
        }

        /// <summary>
        /// The first instance's end of the channel.
        /// </summary>
        private class ArgsReceiver : MarshalByRefObject
        {
            private readonly SingleInstance _owner;

            public ArgsReceiver(SingleInstance owner)
            {
                _owner = owner;
            }

            public void Receive(string[] args)
            {
                _owner.BringForward(args);
            }

            public override object InitializeLifetimeService()
            {
                // Lives as long as the first instance.
                return null;
            }
        }
    }
}
