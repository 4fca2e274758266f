/*
 * Lets the user edit a work-face maintenance settings object: the map symbols for dug-face and
 * coal-face features, and per-window filter expressions with their auto-save flags. The
 * constructor keeps the caller's settings object. On Load, the candidate filter-item dictionaries
 * are built first, then every setting is pushed into the controls. After that, each "..." button
 * opens a symbol editor and redraws its preview box, each read-only filter text box opens the
 * filter editor, and each checkbox copies its state into the settings. Every edit is written
 * straight into the shared object as it happens; OK and Cancel only set DialogResult and close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IXVOTEC.MSRP.MapCommonLib;
using IXVOTEC.MSRP.CommonLib;
using ESRI.ArcGIS.Display;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 工作面维护设置窗口
    /// </summary>
    public partial class frmWFMSetting : Form
    {
        /// <summary>
        /// 系统参数对象
        /// </summary>
        private WFMSettingInfo m_CurUserSettingInfo = null;
        /// <summary>
        /// 掘进面信息的所有可选择过滤项字典
        /// </summary>
        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>
            m_DugFaceInfoAllFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
        /// <summary>
        /// 掘进日志的所有可选择过滤项字典
        /// </summary>
        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>
            m_DugLogInfoAllFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
        /// <summary>
        /// 测量信息的所有可选择过滤项字典
        /// </summary>
        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>
            m_MeasureLogAllFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
        /// <summary>
        /// 采煤面信息的所有可选择过滤项字典
        /// </summary>
        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>
            m_CoalFaceInfoAllFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
        /// <summary>
        /// 采煤日志的所有可选择过滤项字典
        /// </summary>
        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>
            m_CoalLogAllFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>();
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public frmWFMSetting(WFMSettingInfo CurUserSettingInfo)
        {
            // InitializeComponent creates the controls and subscribes all handlers, including
            // Load. The settings reference is only read once Load fires, so storing it after this
            // call is enough.
            InitializeComponent();
            // WFMSettingInfo is a reference type, since the field starts as null, so the form
            // works on the caller's own instance rather than a copy. Every handler dereferences it
            // without a null check.
            m_CurUserSettingInfo = CurUserSettingInfo;
        }
        /// <summary>
        /// 将工作面维护设置参数加载到UI
        /// </summary>
        /// <returns></returns>
        private bool LoadWFMSettingToUI()
        {
            // Returns true when all controls were filled. On any exception it returns false after
            // logging; controls filled before the failure keep their new values.
            try
            {
                // Layout is suspended while many controls change, and is resumed on both the
                // success path and the catch path, so the form never stays suspended.
                this.SuspendLayout();
                //掘进面维护相关显示
                if (m_CurUserSettingInfo.DesignTunnelSymbol != null)
                {
                    // A null symbol is skipped, so its preview picture box stays blank instead of
                    // the cast or the draw call failing.
                    MSRPAOMapUtil.DrawSymbolToPic(picDesignTunnelSymbol, (ISymbol)m_CurUserSettingInfo.DesignTunnelSymbol);
                }
                if (m_CurUserSettingInfo.ConstructTunnelSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picConstructTunnelSymbol, (ISymbol)m_CurUserSettingInfo.ConstructTunnelSymbol);
                }
                if (m_CurUserSettingInfo.DugBasePointSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picDugBasePointSymbol, (ISymbol)m_CurUserSettingInfo.DugBasePointSymbol);
                }
                if (m_CurUserSettingInfo.MeasurePointSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picMeasurePointSymbol, (ISymbol)m_CurUserSettingInfo.MeasurePointSymbol);
                }
                if (m_CurUserSettingInfo.DugLogTunnelSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picDugLogTunnelSymbol, (ISymbol)m_CurUserSettingInfo.DugLogTunnelSymbol);
                }
                if (m_CurUserSettingInfo.TunnelVertexSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picTunnelVertexSymbol, (ISymbol)m_CurUserSettingInfo.TunnelVertexSymbol);
                }
                if (m_CurUserSettingInfo.DugFaceNameSymbol != null)
                {
                    // A fixed caption is put into the text symbol before drawing so the preview
                    // shows sample text. This changes the Text of the symbol object held by the
                    // settings, not a copy of it.
                    m_CurUserSettingInfo.DugFaceNameSymbol.Text = "掘进面名称";
                    MSRPAOMapUtil.DrawSymbolToPic(picDugFaceNameSymbol, (ISymbol)m_CurUserSettingInfo.DugFaceNameSymbol);
                }
                //采煤面维护相关显示
                if (m_CurUserSettingInfo.CoalFaceSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalFaceSymbol, (ISymbol)m_CurUserSettingInfo.CoalFaceSymbol);
                }
                if (m_CurUserSettingInfo.CoalGolfSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalGolfSymbol, (ISymbol)m_CurUserSettingInfo.CoalGolfSymbol);
                }
                if (m_CurUserSettingInfo.CoalStopLineSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalStopLineSymbol, (ISymbol)m_CurUserSettingInfo.CoalStopLineSymbol);
                }
                if (m_CurUserSettingInfo.CoalCutLineSymbol != null)
                {
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalCutLineSymbol, (ISymbol)m_CurUserSettingInfo.CoalCutLineSymbol);
                }
                if (m_CurUserSettingInfo.CoalFaceNameSymbol != null)
                {
                    // Same as the dug-face name symbol: the stored text symbol gets a sample
                    // caption so the preview has something to render.
                    m_CurUserSettingInfo.CoalFaceNameSymbol.Text = "采煤面名称";
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalFaceNameSymbol, (ISymbol)m_CurUserSettingInfo.CoalFaceNameSymbol);
                }
                if (m_CurUserSettingInfo.CoalGolfNameSymbol != null)
                {
                    // The third text symbol also receives its own sample caption before it is
                    // previewed.
                    m_CurUserSettingInfo.CoalGolfNameSymbol.Text = "采空区名称";
                    MSRPAOMapUtil.DrawSymbolToPic(picCoalGolfNameSymbol, (ISymbol)m_CurUserSettingInfo.CoalGolfNameSymbol);
                }
                //自动过滤设置
                chkSaveDugFace.Checked = m_CurUserSettingInfo.IsSaveDugFaceFilter;
                // Setting Checked raises CheckedChanged only when the value actually changes. The
                // handler then writes the same value back, so loading leaves the settings
                // unchanged. The conversion relies on the dictionaries filled by
                // InitAllDisplayFilterItemDict, which is why the Load handler runs that method
                // first.
                txtDugFaceDisplayFilter.Text = ConvertEnFilterToChsFilter(EnumFilterEditType.DugFaceInfo, m_CurUserSettingInfo.DugFaceDisplayFilter);
                chkSaveDugLog.Checked = m_CurUserSettingInfo.IsSaveDugLogFilter;
                txtDugLogDisplayFilter.Text = ConvertEnFilterToChsFilter(EnumFilterEditType.DugLogInfo, m_CurUserSettingInfo.DugLogDisplayFilter);
                chkSaveMeasureLog.Checked = m_CurUserSettingInfo.IsSaveMeasureLogFilter;
                txtMeasureLogDisplayFilter.Text = ConvertEnFilterToChsFilter(EnumFilterEditType.MeasureLogInfo, m_CurUserSettingInfo.MeasureLogDisplayFilter);
                chkSaveCoalFace.Checked = m_CurUserSettingInfo.IsSaveCoalFaceFilter;
                txtCoalFaceDisplayFilter.Text = ConvertEnFilterToChsFilter(EnumFilterEditType.CoalFaceInfo, m_CurUserSettingInfo.CoalFaceDisplayFilter);
                chkSaveCoalLog.Checked = m_CurUserSettingInfo.IsSaveCoalLogFilter;
                txtCoalLogDisplayFilter.Text = ConvertEnFilterToChsFilter(EnumFilterEditType.CoalLogInfo, m_CurUserSettingInfo.CoalLogDisplayFilter);
                this.ResumeLayout();
                return true;
            }
            catch (Exception Err)
            {
                // Layout is resumed here too, because the try block exited before its own
                // ResumeLayout call.
                this.ResumeLayout();
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                return false;
            }
        }

        #region 各窗体可用的过滤器过滤项初始化方法
        /// <summary>
        /// 初始化可选择的过滤项字典表变量
        /// </summary>
        /// <returns>是否初始化成功</returns>
        private bool InitAllDisplayFilterItemDict()
        {
            // Fills the per-window dictionaries of filterable fields and their selectable values,
            // which both the filter conversion and the filter editor read. Dictionary.Add throws
            // on a duplicate key, so a second call would fail at the first Add, be logged and
            // return false. For that reason the method is called only once, from the Load handler.
            try
            {
                //掘进面FeatureLayer过滤项
                KeyValuePair<string, Type> EnFieldTypePair;
                // Each key pairs a Chinese field caption with an inner pair of the English field
                // name and its .NET type. The value is the list of choices offered for that field.
                // For example, the caption for face type maps to ("DugFaceType", typeof(string))
                // with two string choices.
                KeyValuePair<string, KeyValuePair<string, Type>> ChsFieldEnFieldTypePair;
                List<object> FilterItemList = null;

                //掘进面类型：煤巷掘进、石门掘进
                EnFieldTypePair = new KeyValuePair<string, Type>("DugFaceType", typeof(string));
                // KeyValuePair keys compare by their contents, so the same caption and field pair
                // can be reused across different dictionaries. Within one dictionary, each pair
                // must appear only once.
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("掘进面类型", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("煤巷掘进");
                FilterItemList.Add("石门掘进");
                m_DugFaceInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //开掘日期
                EnFieldTypePair = new KeyValuePair<string, Type>("DugDate", typeof(DateTime));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("开掘日期", EnFieldTypePair);
                FilterItemList = new List<object>();
                // For date fields the list holds one sample timestamp string, not a DateTime
                // value, even though the recorded type is DateTime.
                FilterItemList.Add("1999-12-31 23:59:59");
                m_DugFaceInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //状态：已掘完、正在作业
                EnFieldTypePair = new KeyValuePair<string, Type>("Status", typeof(string));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("状态", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("已掘完");
                FilterItemList.Add("正在作业");
                m_DugFaceInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);


                //掘进日志FeatureLayer过滤项
                //掘进面类型：煤巷掘进、石门掘进
                EnFieldTypePair = new KeyValuePair<string, Type>("DugFaceType", typeof(short));
                // In this dictionary the same English field name is recorded as short while its
                // choices are still strings. Each dictionary therefore carries its own type for a
                // field name that is shared across windows.
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("掘进面类型", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("煤巷掘进");
                FilterItemList.Add("石门掘进");
                m_DugLogInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //掘进状态：完成、未完成
                EnFieldTypePair = new KeyValuePair<string, Type>("IsFinish", typeof(bool));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("掘进状态", EnFieldTypePair);
                FilterItemList = new List<object>();
                // Boolean fields list the two bool values themselves as the choices.
                FilterItemList.Add(true);
                FilterItemList.Add(false);
                m_DugLogInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //是否检验：是、否
                EnFieldTypePair = new KeyValuePair<string, Type>("IsCheck", typeof(bool));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("是否校验", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add(true);
                FilterItemList.Add(false);
                m_DugLogInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //当班主要工序
                ComboBox cmbDugTaskType = new ComboBox();
                // A throwaway ComboBox, never added to the form, serves only as a container for
                // WFMDBUtil to fill with the task-type entries.
                WFMDBUtil.LoadDugTaskTypeToComboBox(cmbDugTaskType);
                EnFieldTypePair = new KeyValuePair<string, Type>("DugTaskType", typeof(string));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("当班主要作业工序", EnFieldTypePair);
                FilterItemList = new List<object>();
                // The foreach casts each item to string. A non-string item would throw
                // InvalidCastException, which is caught, logged and makes the method return false.
                // Entries added before that point stay in the dictionaries.
                foreach (string ChsFieldName in cmbDugTaskType.Items)
                {
                    FilterItemList.Add(ChsFieldName);
                }
                m_DugLogInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //测量信息过滤项
                //掘进面类型：煤巷掘进、石门掘进
                EnFieldTypePair = new KeyValuePair<string, Type>("DugFaceType", typeof(string));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("掘进面类型", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("煤巷掘进");
                FilterItemList.Add("石门掘进");
                m_MeasureLogAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //掘进状态
                EnFieldTypePair = new KeyValuePair<string, Type>("DugStatus", typeof(int));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("掘进状态", EnFieldTypePair);
                FilterItemList = new List<object>();
                // The dug-status field is typed int, and its two choices are the boxed integers 0
                // and 1.
                FilterItemList.Add(0);
                FilterItemList.Add(1);
                m_MeasureLogAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //测量日期
                EnFieldTypePair = new KeyValuePair<string, Type>("MeasureDate", typeof(DateTime));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("测量日期", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("1999-12-31 23:59:59");
                m_MeasureLogAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);


                //采煤面FeatureLayer的过滤项
                //回采日期
                EnFieldTypePair = new KeyValuePair<string, Type>("CoalDate", typeof(DateTime));
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("回采日期", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("1999-12-31 23:59:59");
                m_CoalFaceInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);

                //是否报废
                EnFieldTypePair = new KeyValuePair<string, Type>("IsDesert", typeof(string));
                // This field is typed string, and its choices are the two Chinese yes/no words,
                // not bool values.
                ChsFieldEnFieldTypePair = new KeyValuePair<string, KeyValuePair<string, Type>>("是否报废", EnFieldTypePair);
                FilterItemList = new List<object>();
                FilterItemList.Add("是");
                FilterItemList.Add("否");
                m_CoalFaceInfoAllFilterItemDict.Add(ChsFieldEnFieldTypePair, FilterItemList);
                // Reaching this point means every Add succeeded.
                return true;
            }
            catch (Exception Err)
            {
                EventLoggerFactory.GetLoggerFactory().FirstEventLogger.LogEvent(Err);
                return false;
            }
        }
        /// <summary>
        /// 将数据库中的英文表达式过滤字符串，转换为中文表达式的
        /// </summary>
        /// <param name="FilterEditType">过滤器过滤项编辑类型</param>
        /// <param name="EnDisplayFilterString">英文表达式过滤字符串</param>
        /// <returns>中文表达式的过滤字符串</returns>
        private string ConvertEnFilterToChsFilter(EnumFilterEditType FilterEditType,
            string EnDisplayFilterString)
        {
            // Turns a stored English filter expression into its Chinese display form. The work is
            // delegated to frmFilterEditor.GetChsDisplayFilterString, using the dictionary that
            // matches the window type.
            try
            {
                // Each window type is paired with its own dictionary, so a field name is resolved
                // with the captions and types registered for that window only.
                switch (FilterEditType)
                {
                    case EnumFilterEditType.DugFaceInfo:
                        //掘进面FeatureLayer
                        return frmFilterEditor.GetChsDisplayFilterString(EnDisplayFilterString,
                            m_DugFaceInfoAllFilterItemDict);
                    case EnumFilterEditType.DugLogInfo:
                        //掘进日志FeatureLayer
                        return frmFilterEditor.GetChsDisplayFilterString(EnDisplayFilterString,
                            m_DugLogInfoAllFilterItemDict);
                    case EnumFilterEditType.MeasureLogInfo:
                        //测量信息FeatureLayer
                        return frmFilterEditor.GetChsDisplayFilterString(EnDisplayFilterString,
                            m_MeasureLogAllFilterItemDict);
                    case EnumFilterEditType.CoalFaceInfo:
                        //采煤面FeatureLayer
                        return frmFilterEditor.GetChsDisplayFilterString(EnDisplayFilterString,
                            m_CoalFaceInfoAllFilterItemDict);
                    case EnumFilterEditType.CoalLogInfo:
                        //采煤日志FeatureLayer
                        return frmFilterEditor.GetChsDisplayFilterString(EnDisplayFilterString,
                            m_CoalLogAllFilterItemDict);
                    // Any window type not listed here yields an empty display string.
                    default:
                        return "";
                }
            }
            catch (Exception)
            {
                // Any exception from the conversion also yields an empty string, so the text box
                // shows nothing and loading continues.
                return "";
            }
        }
        #endregion

        #region UI响应方法
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void frmWFMSetting_Load(object sender, EventArgs e)
        {
            // The order matters: LoadWFMSettingToUI converts filters through the dictionaries, so
            // they must be filled first. Both return values are ignored; failures are only logged.
            InitAllDisplayFilterItemDict();
            LoadWFMSettingToUI();
        }
        /// <summary>
        /// 打开过滤字符串编辑窗口，确定时显示新的中文过滤字符串并返回英文过滤字符串，否则返回原来的
        /// </summary>
        private string EditDisplayFilter(EnumFilterEditType FilterEditType, TextBox txtDisplayFilter, string OldEnDisplayFilter,
            Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            // Opens the filter editor modally, seeded with the window type, the current Chinese
            // text and the candidate dictionary. The using block disposes the dialog after it
            // closes.
            using (frmFilterEditor frm = new frmFilterEditor(FilterEditType, txtDisplayFilter.Text, AllFilterItemDict))
            {
                // On any result other than OK, the old English expression is returned, so the
                // caller's assignment leaves the setting unchanged and the text box is untouched.
                if (frm.ShowDialog(this) != DialogResult.OK) return OldEnDisplayFilter;
                // On OK, the text box shows the editor's new Chinese form, while the English form
                // is returned for storage. This keeps the displayed text and the stored expression
                // in step.
                txtDisplayFilter.Text = frm.NewChsDisplayFilter;
                return frm.NewEnDisplayFilter;
            }
        }
        /// <summary>
        /// The filter text boxes are read-only, so a click is the only way to change a filter. Each
        /// click handler stores the English expression returned by EditDisplayFilter in the
        /// matching settings property.
        /// </summary>
        private void txtDugFaceDisplayFilter_Click(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.DugFaceDisplayFilter = EditDisplayFilter(EnumFilterEditType.DugFaceInfo, txtDugFaceDisplayFilter, m_CurUserSettingInfo.DugFaceDisplayFilter, m_DugFaceInfoAllFilterItemDict);
        }
        private void txtDugLogDisplayFilter_Click(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.DugLogDisplayFilter = EditDisplayFilter(EnumFilterEditType.DugLogInfo, txtDugLogDisplayFilter, m_CurUserSettingInfo.DugLogDisplayFilter, m_DugLogInfoAllFilterItemDict);
        }
        private void txtMeasureLogDisplayFilter_Click(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.MeasureLogDisplayFilter = EditDisplayFilter(EnumFilterEditType.MeasureLogInfo, txtMeasureLogDisplayFilter, m_CurUserSettingInfo.MeasureLogDisplayFilter, m_MeasureLogAllFilterItemDict);
        }
        private void txtCoalFaceDisplayFilter_Click(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.CoalFaceDisplayFilter = EditDisplayFilter(EnumFilterEditType.CoalFaceInfo, txtCoalFaceDisplayFilter, m_CurUserSettingInfo.CoalFaceDisplayFilter, m_CoalFaceInfoAllFilterItemDict);
        }
        private void txtCoalLogDisplayFilter_Click(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.CoalLogDisplayFilter = EditDisplayFilter(EnumFilterEditType.CoalLogInfo, txtCoalLogDisplayFilter, m_CurUserSettingInfo.CoalLogDisplayFilter, m_CoalLogAllFilterItemDict);
        }
        /// <summary>
        /// 选择设计巷道显示符号
        /// </summary>
        private void btnDesignTunnelSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor receives the current symbol, and whatever it returns replaces the
                // stored one before the preview is redrawn. An exception from either call is
                // swallowed; if drawing fails, the setting may already hold the new symbol.
                m_CurUserSettingInfo.DesignTunnelSymbol = frmLineSymbolEditor.EditSymbol(m_CurUserSettingInfo.DesignTunnelSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picDesignTunnelSymbol, (ISymbol)m_CurUserSettingInfo.DesignTunnelSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择施工巷道显示符号
        /// </summary>
        private void btnConstructTunnelSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.ConstructTunnelSymbol = frmLineSymbolEditor.EditSymbol(m_CurUserSettingInfo.ConstructTunnelSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picConstructTunnelSymbol, (ISymbol)m_CurUserSettingInfo.ConstructTunnelSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择掘进基点显示符号
        /// </summary>
        private void btnDugBasePointSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // Point features use the marker-symbol editor, while tunnel lines use the
                // line-symbol editor.
                m_CurUserSettingInfo.DugBasePointSymbol = frmMarkerSymbolEditor.EditSymbol(m_CurUserSettingInfo.DugBasePointSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picDugBasePointSymbol, (ISymbol)m_CurUserSettingInfo.DugBasePointSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择测量点显示符号
        /// </summary>
        private void btnMeasurePointSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.MeasurePointSymbol = frmMarkerSymbolEditor.EditSymbol(m_CurUserSettingInfo.MeasurePointSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picMeasurePointSymbol, (ISymbol)m_CurUserSettingInfo.MeasurePointSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择已经掘进巷道显示符号
        /// </summary>
        private void btnDugLogTunnelSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.DugLogTunnelSymbol = frmLineSymbolEditor.EditSymbol(m_CurUserSettingInfo.DugLogTunnelSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picDugLogTunnelSymbol, (ISymbol)m_CurUserSettingInfo.DugLogTunnelSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择巷道结点显示符号
        /// </summary>
        private void btnTunnelVertexSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.TunnelVertexSymbol = frmMarkerSymbolEditor.EditSymbol(m_CurUserSettingInfo.TunnelVertexSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picTunnelVertexSymbol, (ISymbol)m_CurUserSettingInfo.TunnelVertexSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择掘进面名称显示符号
        /// </summary>
        private void btnDugFaceNameSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // Name labels use the text-symbol editor. The sample caption is reapplied after
                // editing so the preview and the stored symbol always carry it.
                m_CurUserSettingInfo.DugFaceNameSymbol = frmTextSymbolEditor.EditSymbol(m_CurUserSettingInfo.DugFaceNameSymbol);
                m_CurUserSettingInfo.DugFaceNameSymbol.Text = "掘进面名称";
                MSRPAOMapUtil.DrawSymbolToPic(picDugFaceNameSymbol, (ISymbol)m_CurUserSettingInfo.DugFaceNameSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择采煤面阶段显示符号
        /// </summary>
        private void btnCoalFaceSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // Area features use the fill-symbol editor.
                m_CurUserSettingInfo.CoalFaceSymbol = frmFillSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalFaceSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picCoalFaceSymbol, (ISymbol)m_CurUserSettingInfo.CoalFaceSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择采空区显示符号
        /// </summary>
        private void btnCoalGolfSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.CoalGolfSymbol = frmFillSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalGolfSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picCoalGolfSymbol, (ISymbol)m_CurUserSettingInfo.CoalGolfSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择采止线显示符号
        /// </summary>
        private void btnCoalStopLineSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // Both coal-face boundary lines go through the line-symbol editor, the same one
                // used for tunnels.
                m_CurUserSettingInfo.CoalStopLineSymbol = frmLineSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalStopLineSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picCoalStopLineSymbol, (ISymbol)m_CurUserSettingInfo.CoalStopLineSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择开切眼显示符号
        /// </summary>
        private void btnCoalCutLineSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                m_CurUserSettingInfo.CoalCutLineSymbol = frmLineSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalCutLineSymbol);
                MSRPAOMapUtil.DrawSymbolToPic(picCoalCutLineSymbol, (ISymbol)m_CurUserSettingInfo.CoalCutLineSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择采煤面名称显示符号
        /// </summary>
        private void btnCoalFaceNameSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // This coal-face name label follows the same pattern as the dug-face name: edit,
                // reapply the sample caption, then redraw.
                m_CurUserSettingInfo.CoalFaceNameSymbol = frmTextSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalFaceNameSymbol);
                m_CurUserSettingInfo.CoalFaceNameSymbol.Text = "采煤面名称";
                MSRPAOMapUtil.DrawSymbolToPic(picCoalFaceNameSymbol, (ISymbol)m_CurUserSettingInfo.CoalFaceNameSymbol);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 选择采空区名称显示符号
        /// </summary>
        private void btnCoalGolfNameSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // The last text symbol is edited, given its own sample caption and redrawn the
                // same way.
                m_CurUserSettingInfo.CoalGolfNameSymbol = frmTextSymbolEditor.EditSymbol(m_CurUserSettingInfo.CoalGolfNameSymbol);
                m_CurUserSettingInfo.CoalGolfNameSymbol.Text = "采空区名称";
                MSRPAOMapUtil.DrawSymbolToPic(picCoalGolfNameSymbol, (ISymbol)m_CurUserSettingInfo.CoalGolfNameSymbol);
            }
            catch
            {
            }
        }
        #region 各窗体自动过滤UI响应方法
        /// <summary>
        /// 改变掘进面窗体自动过滤的保存标记
        /// </summary>
        private void chkSaveDugFace_CheckedChanged(object sender, EventArgs e)
        {
            // Each auto-save checkbox writes its state into the matching flag at once, with no
            // separate commit step.
            m_CurUserSettingInfo.IsSaveDugFaceFilter = chkSaveDugFace.Checked;
        }
        /// <summary>
        /// 改变掘进日志窗体自动过滤的保存标记
        /// </summary>
        private void chkSaveDugLog_CheckedChanged(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.IsSaveDugLogFilter = chkSaveDugLog.Checked;
        }
        /// <summary>
        /// 改变测量信息窗体自动过滤的保存标记
        /// </summary>
        private void chkSaveMeasureLog_CheckedChanged(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.IsSaveMeasureLogFilter = chkSaveMeasureLog.Checked;
        }
        /// <summary>
        /// 改变采煤面窗体自动过滤的保存标记
        /// </summary>
        private void chkSaveCoalFace_CheckedChanged(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.IsSaveCoalFaceFilter = chkSaveCoalFace.Checked;
        }
        /// <summary>
        /// 改变采煤日志窗体自动过滤的保存标记
        /// </summary>
        private void chkSaveCoalLog_CheckedChanged(object sender, EventArgs e)
        {
            m_CurUserSettingInfo.IsSaveCoalLogFilter = chkSaveCoalLog.Checked;
        }
        #endregion
        /// <summary>
        /// 确定
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The form only reports OK to the caller; the settings object was already updated by
            // each individual edit.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not roll back anything. Symbols, filters and flags changed earlier are
            // already stored in the shared settings object, so the caller must use DialogResult to
            // decide what to keep.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
