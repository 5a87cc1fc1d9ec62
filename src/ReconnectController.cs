/*
 * Shows a reconnect message with the elapsed seconds while a connection function is retried in the
 * background. This continues until a connection succeeds, 30 seconds pass or Exit is called. The
 * constructor starts a polling loop that ticks every 500 ms and starts one attempt at a time. The
 * callback marks success and frees the next attempt. Shown keeps the UI responsive until the state
 * leaves Waitng, then closes the view.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class ReconnectController
    {
        private readonly IReconnect _view;
        private readonly Func<Boolean> _connFunc;
        private ReconnectState _state = ReconnectState.Waitng;
        private bool _isConnectTrying;

        private async void DisplayReconnectMessage()
        {
            var sw = new Stopwatch();
            sw.Start();
            while (true)
            {
                // Whole seconds, so the failure starts only once 31 whole seconds have elapsed.
                var elapsedSeconds = (int)(sw.ElapsedMilliseconds / 1000);
                if (elapsedSeconds > 30)
                {
                    _state = ReconnectState.Fail;
                }

                if (_state == ReconnectState.Fail)
                    break;
                await Task.Delay(500).ConfigureAwait(false);

                if (_state != ReconnectState.Connected)
                {
                    _view.Message = $"서버연결이 불안정해 재연결을 시도합니다...({elapsedSeconds})";
                    // Keeps only one connection attempt in flight. The callback clears the flag
                    // whether the attempt succeeded or not, so a failed attempt is retried on the
                    // next tick.
                    if (_isConnectTrying == false)
                    {
                        _isConnectTrying = true;
                        _connFunc.BeginInvoke(CallBack, _state);
                    }
                }
                else
                    break;
            }
        }

        private void CallBack(IAsyncResult ar)
        {
            if (this._connFunc.EndInvoke(ar))
            {
                _state = ReconnectState.Connected;
            }

            _isConnectTrying = false;
        }

        public ReconnectController(IReconnect view, Func<Boolean> connFunc)
        {
            _view = view;
            _connFunc = connFunc;
            _view.SetController(this);

            DisplayReconnectMessage();
        }

        internal ReconnectState State
        {
            get { return _state; }
        }

        internal void Shown()
        {
            _view.BringToFront();
            // Pumps window messages so the view keeps repainting, and ends once the state becomes
            // Connected or Fail.
            while (_state == ReconnectState.Waitng)
            {
                Application.DoEvents();
            }

            _view.Close();
        }


        internal void Exit()
        {
            _state = ReconnectState.Fail;
        }
    }
}
