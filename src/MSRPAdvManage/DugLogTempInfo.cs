/*
 * Holds one shift's dug log values in memory: the face being dug, the date, the shift index, the
 * dug length, attendance, the current and next task types, a remark and a new-record flag. The
 * constructor sets six of these. WorkPerson and NextTaskType keep their defaults of 0 and NONE,
 * and IsNewDugLog stays true until set. Every value is readable and writable through a property,
 * and none of them is validated.
 */
using System;
using IXVOTEC.MSRP.ExcMetadataLib;
using IXVOTEC.MSRP.MetadataLib;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 临时掘进日志数据
    /// </summary>
    public class DugLogTempInfo
    {
        private DateTime m_DugDate ;//掘进日期
        private WFMDugFaceInfo m_ToDugFaceInfo = null; //当前掘进的掘进面
        /// <summary>
        /// The default of 1 is always overwritten by the constructor argument.
        /// </summary>
        private int m_DugClassIdx = 1;//掘进班次（1:早班；2:中班；3;晚班）
        private double m_DugLength = 0;//掘进长度
        private int  m_WorkPerson =0;//班出勤人员
        private EnumDugTaskType m_CurTaskType = EnumDugTaskType.NONE;//当前作业类型
        private EnumDugTaskType m_NextTaskType = EnumDugTaskType.NONE;//下一次作业类型
        private string m_Remark = null;//备注信息
        /// <summary>
        /// The constructor leaves this true, and only its setter changes it.
        /// </summary>
        private bool m_IsNewDugLog = true;
        /// <summary>
        /// Arguments are stored as given, so a shift index outside 1 to 3 or a null face is
        /// accepted.
        /// </summary>
        public DugLogTempInfo(WFMDugFaceInfo ToDugFaceInfo, DateTime DugDate,int DugClassIdx,double DugLength,EnumDugTaskType CurTaskType,string Remark)
        {
            m_ToDugFaceInfo = ToDugFaceInfo;
            m_DugDate = DugDate;
            m_DugClassIdx = DugClassIdx;
            m_DugLength = DugLength;
            m_CurTaskType = CurTaskType;
            m_Remark = Remark;
        }
        /// <summary>
        /// 当前掘进的掘进面
        /// </summary>
        public WFMDugFaceInfo ToDugFaceInfo
        {
            set { m_ToDugFaceInfo = value; }
            get { return m_ToDugFaceInfo; }
        }
        /// <summary>
        /// 作业班次（1-早班；2-中班；3-晚班）
        /// </summary>
        public int DugClassIndex
        {
            // Accepts any int, and no check ties it to the early, middle and night shifts.
            set { m_DugClassIdx = value; }
            get { return m_DugClassIdx; }
        }
        /// <summary>
        /// 掘进长度
        /// </summary>
        public double DugLength
        {
            // Any double is stored, including negative values.
            set { m_DugLength = value; }
            get { return m_DugLength; }
        }
        /// <summary>
        /// 班出勤人员
        /// </summary>
        public int WorkPerson
        {
            set { m_WorkPerson = value; }
            // Stays 0 unless set after construction.
            get { return m_WorkPerson; }
        }
        /// <summary>
        /// 当前作业类型
        /// </summary>
        public EnumDugTaskType CurTaskType
        {
            set { m_CurTaskType = value; }
            get { return m_CurTaskType; }
        }
        /// <summary>
        /// 下一次作业类型
        /// </summary>
        public EnumDugTaskType NextTaskType
        {
            set { m_NextTaskType = value; }
            // Stays NONE unless set, since the constructor only takes the current type.
            get { return m_NextTaskType; }
        }
        /// <summary>
        /// 备注信息
        /// </summary>
        public string Remark
        {
            set { m_Remark = value; }
            get { return m_Remark; }
        }
        /// <summary>
        /// 掘进日期
        /// </summary>
        public DateTime DugDate
        {
            set { m_DugDate = value; }
            get { return m_DugDate; }
        }
        /// <summary>
        /// 是否新纪录
        /// </summary>
        public bool IsNewDugLog
        {
            // The setter is the only way to mark an instance as not new.
            set { m_IsNewDugLog = value; }
            get { return m_IsNewDugLog; }
        }
    }
}
