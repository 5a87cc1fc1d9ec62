/*
 * Stores a tab control received as object and records whether it is a DotNetBar TabControl or a
 * SuperTabControl, so derived classes such as TabFixing can attach handlers to either kind through
 * tabCtrl or sTabCtrl.
 */
using DevComponents.DotNetBar;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace lanviNix
{
    /// <summary>
    /// TabBaseData - TabFixing 클래서의 인스턴스 생성시 입력인자를 편하게 쓰기위해 추가 작업
    /// (SuperTabControl & TabControl을 함께 관리할 수 있도록 하는 기초 Class)
    /// </summary>
    public class TabBaseData
    {
        public bool isTabFixing = default;
        public int fixingTabIndex = default;
        public object tabControl = null;
        public bool isBaseTab = default;
        public DevComponents.DotNetBar.TabControl tabCtrl;
        public SuperTabControl sTabCtrl;
        public const char separate = '\0';
        public TabBaseData(object tabControl)
        {
            tabCtrl = null;
            sTabCtrl = null;
            SetTabBaseData(tabControl);
        }
        public TabBaseData(Form parentForm, object tabControl)
        {
            tabCtrl = null;
            sTabCtrl = null;
            SetTabBaseData(tabControl);
        }
        private void SetTabBaseData(object tabControl)
        {
            this.tabControl = tabControl;
            // Tabs.Count is read by late binding. With zero tabs, isBaseTab stays false and
            // tabCtrl and sTabCtrl both stay null. Any control that is not a TabControl is cast to
            // SuperTabControl.
            if (!Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(NewLateBinding.LateGet(tabControl, null, "Tabs", new object[0], null, null, null), null, "Count", new object[0], null, null, null), 0, false))
            {
                isBaseTab = tabControl is DevComponents.DotNetBar.TabControl;
                if (isBaseTab)
                {
                    tabCtrl = (DevComponents.DotNetBar.TabControl)tabControl;
                }
                else
                {
                    sTabCtrl = (SuperTabControl)tabControl;
                }
            }
        }
    }
}
