/*
 * Attaches code-lookup behaviour to one column of a FarPoint spread grid by creating one of the
 * SpreadSearchEvent_* helpers, each of which subscribes to the grid's own events. A SetEvent_*
 * method or Setting creates the helper. Each SetEvent_* call clears the helper it replaces first;
 * for the helpers shown, clearing sets their Spread to null, which unhooks their grid handlers.
 * Only the YsCode helper reports results. Its SpreadComboCloseUp and SpreadKeyEnter events are
 * wired by the YsSet property to the YsSet_* forwarders. The forwarders re-raise each DataStruct
 * through SprComboCloseUp and SprKeyEnter.
 */
using System;
using System.Runtime.CompilerServices;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    public class Event_SpreadCodeSearch : SpreadSearchEvent
    {
        /// <summary>
        /// Lookup result handed to SprComboCloseUp and SprKeyEnter subscribers; the helpers treat
        /// an empty Code as not found. When McCheck in SpreadSearchEvent_YsCode builds one, only
        /// sprRow, DataGubun, Code and Myung are set, so the other strings stay null and the
        /// numbers zero.
        /// </summary>
        public struct DataStruct
        {
            public int sprRow;
            public string DataGubun;
            public string Code;
            public string Myung;
            public string Gu;    // 급여구분
            public string Yewe;  // 예외명칭
            public double ilto;
            public int Haesu;
            public int Chongto;
            public string Yongbup;
            public string Chamgo;
        }

        /// <summary>
        /// Selects the helper Setting creates: ysCode, Gu and yewe lead to SetEvent_YsCode,
        /// SetEvent_Gu and SetEvent_Yewe. Basis, Chim and Hyul helpers can only be made through
        /// their own SetEvent_* methods.
        /// </summary>
        public enum Kind
        {
            ysCode,
            Gu,
            yewe
        }

        public delegate void SprComboCloseUpEventHandler(DataStruct e);
        private SprComboCloseUpEventHandler SprComboCloseUpEvent;

        public delegate void SprKeyEnterEventHandler(DataStruct e);
        private SprKeyEnterEventHandler SprKeyEnterEvent;

        private readonly Kind _kind;

        public Event_SpreadCodeSearch()
        {
            _kind = Kind.ysCode;
            return;
        }

        public Event_SpreadCodeSearch(Kind kind)
        {
            _kind = kind;
            return;
        }

        /// <summary>
        /// This overload leaves _kind at its default, ysCode, and stores the grid and sheet index
        /// that the short SetEvent_* overloads read.
        /// </summary>
        public Event_SpreadCodeSearch(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex)
        {
            Spread = spread;
            ActiveSheetIndex = activeSheetIndex;
            return;
        }

        private SpreadSearchEvent_YsCode _YsSet;

        /// <summary>
        /// Assigning this moves the forwarders from the old YsCode helper to the new one, so a
        /// replaced helper can no longer reach SprComboCloseUp or SprKeyEnter subscribers.
        /// </summary>
        private SpreadSearchEvent_YsCode YsSet
        {
            get => _YsSet;

            // Synchronized locks on this instance, so two assignments cannot interleave their
            // detach and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // New delegate instances still unsubscribe the earlier ones, because delegate
                // removal compares target object and method.
                var event_SpreadComboCloseUp = new SpreadSearchEvent_YsCode.SpreadComboCloseUpEventHandler(YsSet_SpreadComboCloseUp);
                var event_SpreadKeyEnter = new SpreadSearchEvent_YsCode.SpreadKeyEnterEventHandler(YsSet_SpreadKeyEnter);

                var arg_YsSet = _YsSet;
                if (arg_YsSet is not null)
                {
                    arg_YsSet.SpreadComboCloseUp -= event_SpreadComboCloseUp;
                    arg_YsSet.SpreadKeyEnter -= event_SpreadKeyEnter;
                }

                _YsSet = value;

                var arg_YsSet1 = _YsSet;
                if (arg_YsSet1 is not null)
                {
                    arg_YsSet1.SpreadComboCloseUp += event_SpreadComboCloseUp;
                    arg_YsSet1.SpreadKeyEnter += event_SpreadKeyEnter;
                }
            }
        }

        /// <summary>
        /// Plain fields with no event forwarding; assigning them directly skips the ClearEvent step
        /// that the SetEvent_* methods perform.
        /// </summary>
        public SpreadSearchEvent_Gu GuSet;
        public SpreadSearchEvent_Yewe WeSet;
        public SpreadSearchEvent_Basis BasisSet;
        public SpreadSearchEvent_Chim ChimSet;
        public SpreadSearchEvent_Hyul HyulSet;

        /// <summary>
        /// Lock-free accessors: each pass combines or removes the handler on a snapshot, and
        /// CompareExchange stores the result only if the field still holds that snapshot; otherwise
        /// the loop retries with the newer value.
        /// </summary>
        public event SprComboCloseUpEventHandler SprComboCloseUp
        {
            add
            {
                var prevHandler = SprComboCloseUpEvent;
                SprComboCloseUpEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SprComboCloseUpEventHandler)System.Delegate.Combine(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SprComboCloseUpEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
            remove
            {
                var prevHandler = SprComboCloseUpEvent;
                SprComboCloseUpEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SprComboCloseUpEventHandler)System.Delegate.Remove(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SprComboCloseUpEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
        }

        public event SprKeyEnterEventHandler SprKeyEnter
        {
            add
            {
                var prevHandler = SprKeyEnterEvent;
                SprKeyEnterEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SprKeyEnterEventHandler)System.Delegate.Combine(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SprKeyEnterEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
            remove
            {
                var prevHandler = SprKeyEnterEvent;
                SprKeyEnterEventHandler newHandler;
                do
                {
                    newHandler = prevHandler;
                    var newHandler2 = (SprKeyEnterEventHandler)System.Delegate.Remove(newHandler, value);
                    prevHandler = System.Threading.Interlocked.CompareExchange(ref SprKeyEnterEvent, newHandler2, newHandler);
                }
                while ((object)prevHandler != newHandler);
            }
        }

        /// <summary>
        /// Uses the grid and sheet index already stored on this object, for example by the (spread,
        /// activeSheetIndex) constructor.
        /// </summary>
        public void SetEvent_YsCode(int column, string ymd, bool hanBang, string yuhyung = null)
        {
            SetEvent_YsCode(Spread, ActiveSheetIndex, column, ymd, hanBang, yuhyung);
        }

        public void SetEvent_YsCode(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex, int column, string ymd, bool hanBang, string yuhyung = null)
        {
            // Clearing first unhooks the old helper from the grid, so two helpers never react to
            // the same clicks and keys. hanBang travels as text: Conversions.ToString gives "True"
            // or "False", which the helper's constructor parses back.
            ClearEvent(YsSet);
            YsSet = new SpreadSearchEvent_YsCode(spread, activeSheetIndex, column, ymd, Conversions.ToString(hanBang), yuhyung);
        }

        public void SetEvent_Gu(int column)
        {
            SetEvent_Gu(Spread, ActiveSheetIndex, column);
        }

        public void SetEvent_Gu(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex, int column)
        {
            ClearEvent(GuSet);
            GuSet = new SpreadSearchEvent_Gu(spread, activeSheetIndex, column);
        }

        public void SetEvent_Yewe(int column, bool hanBang)
        {
            SetEvent_Yewe(Spread, ActiveSheetIndex, column, hanBang);
        }

        public void SetEvent_Yewe(FarPoint.Win.Spread.FpSpread spread, int activeSheetIndex, int column, bool hanBang)
        {
            ClearEvent(WeSet);
            WeSet = new SpreadSearchEvent_Yewe(spread, activeSheetIndex, column, hanBang);
        }

        /// <summary>
        /// Basis, Chim and Hyul have only this overload, so they always use the stored Spread and
        /// ActiveSheetIndex.
        /// </summary>
        public void SetEvent_Basis(int column)
        {
            ClearEvent(BasisSet);
            BasisSet = new SpreadSearchEvent_Basis(Spread, ActiveSheetIndex, column);
        }

        public void SetEvent_Chim(int column, int ysCodeColumn)
        {
            ClearEvent(ChimSet);
            ChimSet = new SpreadSearchEvent_Chim(Spread, ActiveSheetIndex, column, ysCodeColumn);
        }

        public void SetEvent_Hyul(int[] columns, int ysCodeColumn)
        {
            ClearEvent(HyulSet);
            HyulSet = new SpreadSearchEvent_Hyul(Spread, ActiveSheetIndex, columns, ysCodeColumn);
        }

        /// <summary>
        /// The parameters shadow the Spread and ActiveSheetIndex properties, so the passed grid is
        /// used, not the stored one. Ymd and Yuhyung matter only for ysCode, and Hanbang only for
        /// ysCode and yewe. Yuhyung defaults to "04" here but to null in SetEvent_YsCode.
        /// </summary>
        public void Setting(FarPoint.Win.Spread.FpSpread Spread, int ActiveSheetIndex, int Column, string Ymd = null, bool Hanbang = false, string Yuhyung = "04")
        {
            switch (_kind)
            {
                case Kind.ysCode:
                    {
                        SetEvent_YsCode(Spread, ActiveSheetIndex, Column, Ymd, Hanbang, Yuhyung);
                        break;
                    }
                case Kind.Gu:
                    {
                        SetEvent_Gu(Spread, ActiveSheetIndex, Column);
                        break;
                    }
                case Kind.yewe:
                    {
                        SetEvent_Yewe(Spread, ActiveSheetIndex, Column, Hanbang);
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears all six helpers but keeps the references; a cleared YsCode helper has no grid, so
        /// the forwarders still attached to it receive nothing.
        /// </summary>
        public void Dispose()
        {
            ClearEvent(YsSet);
            ClearEvent(GuSet);
            ClearEvent(WeSet);
            ClearEvent(BasisSet);
            ClearEvent(ChimSet);
            ClearEvent(HyulSet);
        }

        /// <summary>
        /// Hides the base YsCheck and passes straight through, with an empty Ymd by default.
        /// </summary>
        public new DataStruct YsCheck(string ysCode, string Ymd = "")
        {
            return base.YsCheck(ysCode, Ymd);
        }

        private void ClearEvent(SpreadSearchEvent eventSet)
        {
            if (eventSet is not null)
            {
                eventSet.Clear();
            }
        }

        private void YsSet_SpreadComboCloseUp(DataStruct e)
        {
            // Reading the field into a local first means a handler removed on another thread
            // between the check and the call cannot cause a null invocation.
            var arg = SprComboCloseUpEvent;
            if (arg is not null)
            {
                arg(e);
            }
        }

        private void YsSet_SpreadKeyEnter(DataStruct e)
        {
            var arg = SprKeyEnterEvent;
            if (arg is not null)
            {
                arg(e);
            }
        }

        /// <summary>
        /// Resets only the YsCode, Gu and Yewe helpers, the three that Setting can create, whereas
        /// Dispose resets all six.
        /// </summary>
        public override void Clear()
        {
            ClearEvent(YsSet);
            ClearEvent(GuSet);
            ClearEvent(WeSet);
        }
    }
}
