/*
 * Counts the steps of a job toward a fixed total and reports each step through a callback. Each
 * report carries the whole-number percentage, a start, proceeding or finish state, and whether the
 * percentage changed since the previous step. SetTotalCount restarts the count, and the
 * constructor also calls it.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class ProgressManagement: System.IDisposable
    {
        private int _totalCount;
        private ProgressManagementEventHandler _onProgress;
        private int _count;
        private int _per;

        public ProgressManagement(int totalCount, ProgressManagementEventHandler onProgress)
        {
            this._totalCount = totalCount;
            this._onProgress = onProgress;
            SetTotalCount(totalCount);
        }

        public void SetTotalCount(int totalCount)
        {
            this._totalCount = totalCount;
            this._count = 0;
            // -1 never equals a computed percentage, so the first step always reports a change.
            this._per = -1;
        }

        public void Progress()
        {
            int percent;
            bool isChanged;
            ProgressState state;
            checked { _count += 1; };
            // Rounds down, so 1 of 3 gives 33. With a total of 300, step 1 gives 0, which is a
            // change from -1, and step 2 gives 0 again, which is no change.
            percent = checked(Conversions.ToInteger(Conversion.Int(_count / (double)_totalCount * 100)));
            isChanged = percent != _per;
            if (isChanged)
                _per = percent;
            // Finish is tested first, so with a total of 1 the only step reports Finish, not
            // Start.
            if (_count == _totalCount)
                state = ProgressState.Finish;
            else if (_count == 1)
                state = ProgressState.Start;
            else
                state = ProgressState.Proceeding;
            _onProgress?.Invoke(this, new ProgressManagementEventArgs(percent, state, isChanged));
        }

        /// <summary>
        /// Dropping the callback makes any later Progress calls count without reporting.
        /// </summary>
        public void Dispose()
        {
            _count = 0;
            _per = 0;
            _onProgress = null;
        }
    }

    public class ProgressManagementEventArgs : System.EventArgs
    {
        private int _Percent;
        private ProgressState _State;
        private bool _IsPercentChanged;

        public ProgressManagementEventArgs(int percent, ProgressState state, bool isPercentChanged)
        {
            _Percent = percent;
            _State = state;
            _IsPercentChanged = isPercentChanged;
        }

        public int Percent { get { return _Percent; } }
        public ProgressState State { get { return _State; } }
        public bool IsPercentChanged { get { return _IsPercentChanged; } }
    }
}
