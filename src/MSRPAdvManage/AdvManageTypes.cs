/*
 * Declares an internal filter-edit enum, a work-face classification enum and a settings-component
 * interface that carries a login ID and an update flag and offers database saving and settings
 * display.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage;
namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    #region 枚举
    enum EnumFilterEditType
    {
        /// <summary>
        /// Values are explicit, so each member's integer stays fixed if members are reordered; 3 is
        /// skipped after MeasureLogInfo.
        /// </summary>
        DugFaceInfo=0,
        DugLogInfo=1,
        MeasureLogInfo=2,
        CoalFaceInfo=4,
        CoalLogInfo=8
    }
    /// <summary>
    /// 工作面分类
    /// </summary>
    public enum EnumWorkClass
    {
        /// <summary>
        /// 掘进工作面
        /// </summary>
        FirstWorkClass,
        /// <summary>
        /// 开拓工程工作面
        /// </summary>
        SecondWorkClass,
        /// <summary>
        /// 回采工作面
        /// </summary>
        ThirdWorkClass
    }
    #endregion
    public interface ICompSettingInfo
    {
        string  UserLoginID{ get; set; }
        bool IsUpdate { get; set; }
        bool SaveToDB();
        bool ShowSetting();
        /// <summary>
        /// Overload that also takes a parent Form alongside the parameterless ShowSetting.
        /// </summary>
        bool ShowSetting(Form ParentForm);
    }
 
}
