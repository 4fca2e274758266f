/*
 * A modal dialog that lets the user build an AND-joined equality filter from a fixed set of
 * fields, showing it with Chinese field names and also producing it with English field names. The
 * caller passes a dictionary keyed by (Chinese name, (English name, column type)) whose values are
 * the allowed choices for each field, plus the previous Chinese filter string. On load, each field
 * gets a row with a checkbox and a value control. The old string is parsed into the selected-item
 * dictionary and pushed onto those controls. Checkbox, combo box and date-picker events then keep
 * that dictionary and the read-only expression box in step. The static helpers convert between the
 * dictionary and the two string forms by rewriting field names at clause starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    /// <summary>
    /// 设置显示过滤字符串窗口
    /// </summary>
    internal class frmFilterEditor : Form
    {
        /// <summary>
        /// Filter kind passed by the caller; it only chooses the suffix of the window title.
        /// </summary>
        private EnumFilterEditType m_FilterEditType;

        /// <summary>
        /// Only stores the arguments; controls for the filter fields are built later, in the Load
        /// handler, because they depend on the field dictionary.
        /// </summary>
        public frmFilterEditor(EnumFilterEditType FilterEditType, string OldChsDisplayFilter, Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            InitializeComponent();

            // 设置当前过滤器类型
            m_FilterEditType = FilterEditType;

            // 记录所有过滤项字典
            m_AllFilterItemDict = AllFilterItemDict;

            // 记录当前显示过滤字符串
            m_OldChsDisplayFilter = OldChsDisplayFilter;
        }

        /// <summary>
        /// The order matters here: controls must exist before LoadSelectFilterStringToUI looks them
        /// up by Chinese name. m_SelectFilterItemDict is still the empty field initializer while
        /// controls are built, so change events raised during construction find no selected key and
        /// change nothing.
        /// </summary>
        private void frmFilterEditor_Load(object sender, EventArgs e)
        {
            // 设置窗口标题
            this.Text = "设置显示过滤字符串-" + this.GetFilterEditTypeName(this.m_FilterEditType);

            // 将过滤项添加到UI
            LoadAllFilterItemDictToUI();

            // 获取已选过滤字段字典
            m_SelectFilterItemDict = GetSelectFilterItemDict(m_OldChsDisplayFilter, m_AllFilterItemDict);

            // 将已选字段设置到UI
            LoadSelectFilterStringToUI();

            // 返回新UI过滤字符串
            txtFilterExpress.Text = GetChsDisplayFilterString(m_SelectFilterItemDict);
        }

        /// <summary>
        /// 确定：记录新的过滤字符串
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The expression box is read-only and is rewritten after every selection change, so
            // its text is always the string produced from m_SelectFilterItemDict.
            m_NewChsDisplayFilter = txtFilterExpress.Text;
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it; NewChsDisplayFilter then keeps its
            // initial empty string.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Empty unless the dialog was closed with OK.
        /// </summary>
        public string NewChsDisplayFilter
        {
            get { return m_NewChsDisplayFilter; }
        }
        /// <summary>
        /// Recomputed on every read from the current selection, so it does not depend on whether OK
        /// was pressed.
        /// </summary>
        public string NewEnDisplayFilter
        {
            get { return GetEnDisplayFilterString(m_SelectFilterItemDict, m_AllFilterItemDict); }
        }

        #region 内部方法函数

        /// <summary>
        /// 通过中文（界面显示）过滤字符串和过滤项字典获取已选过滤项字典
        /// </summary>
        /// <param name="DisplayFilterString">中文（界面显示）过滤字符串</param>
        /// <param name="AllFilterItemDict">过滤项字典(集合对应的枚举项为：chinese，English，type)</param>
        /// <returns>已选过滤项字典</returns>
        public static Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object> GetSelectFilterItemDict(string DisplayFilterString, Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            // Any exception, such as a null input string or the same field appearing twice (Add on
            // an existing key), makes the method return null instead of a partial dictionary.
            try
            {
                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object> SelectFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object>();
                // The display format is clauses joined by " AND ", for example 名称='A' AND 数量='5',
                // which splits into 名称='A' and 数量='5'.
                string[] strFilters = DisplayFilterString.Split(new string[] { " AND " }, StringSplitOptions.None);
                foreach (string strFilter in strFilters)
                {
                    string[] strKeyValues = strFilter.Split('=');
                    // Only clauses with exactly one '=' are used; a clause whose value itself
                    // contains '=' splits into three parts and is dropped.
                    if (strKeyValues != null && strKeyValues.Length == 2)
                    {
                        // A value containing a quote is assumed to be wrapped in one at each end,
                        // so the first and last characters are cut: 'A' becomes A.
                        if (strKeyValues[1].Contains("'")) strKeyValues[1] = strKeyValues[1].Substring(1, strKeyValues[1].Length - 2); // 去'符
                        Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>.KeyCollection AllFilterItemKeys = AllFilterItemDict.Keys;
                        foreach (KeyValuePair<string, KeyValuePair<string, Type>> AllFilterItemKey in AllFilterItemKeys)
                        {
                            // The match is on the Chinese name only, compared exactly, with no
                            // trimming of spaces around '='.
                            if (AllFilterItemKey.Key == strKeyValues[0])
                            {
                                string strChsName = strKeyValues[0];
                                string strValue = strKeyValues[1];
                                List<object> items = AllFilterItemDict[AllFilterItemKey];
                                // Non-date values are kept only if they equal the ToString of one
                                // of the field's allowed items; date values are accepted as
                                // written, provided the item list is not null.
                                if (items != null && (AllFilterItemKey.Value.Value == typeof(DateTime) || items.ConvertAll(Item => Item.ToString()).Contains(strValue)))
                                {
                                    string strEnName = AllFilterItemKey.Value.Key;
                                    Type ColType = AllFilterItemKey.Value.Value;
                                    KeyValuePair<string, Type> TypeKey = new KeyValuePair<string, Type>(strEnName, ColType);
                                    KeyValuePair<string, KeyValuePair<string, Type>> KeyPair = new KeyValuePair<string, KeyValuePair<string, Type>>(strChsName, TypeKey);
                                    // The rebuilt key holds the same three parts as the matching
                                    // key in AllFilterItemDict, so it compares equal to it in
                                    // later ContainsKey checks. The value is stored as the
                                    // unquoted string.
                                    SelectFilterItemDict.Add(KeyPair, strValue);
                                }
                            }
                        }
                    }
                }
                return SelectFilterItemDict;
            }
            catch { return null; }
        }
        /// <summary>
        /// 通过已选过滤项字典获取中文（界面显示）过滤字符串
        /// </summary>
        /// <param name="SelectFilterItemDict">已选过滤项字典</param>
        /// <returns>中文（界面显示）过滤字符串</returns>
        public static string GetChsDisplayFilterString(Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object> SelectFilterItemDict)
        {
            try
            {
                // Builds the string with a leading separator on every clause and cuts the first
                // one off at the end.
                string AndAlias = " AND ";
                string DisplayFilterString = "";
                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object>.KeyCollection keys = SelectFilterItemDict.Keys;
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> key in keys)
                {
                    string strChsKey = key.Key;
                    Type ColType = key.Value.Value;
                    object objValue = SelectFilterItemDict[key];
                    // All four supported types produce the same quoted form, so a number 5 becomes
                    // 数量='5'. Fields of any other type are left out of the string.
                    if (ColType == typeof(string))
                    {
                        DisplayFilterString += AndAlias + strChsKey + "='" + objValue.ToString() + "'";
                    }
                    else if (ColType == typeof(int) || ColType == typeof(short))
                    {
                        DisplayFilterString += AndAlias + strChsKey + "='" + objValue.ToString() + "'";
                    }
                    else if (ColType == typeof(DateTime))
                    {
                        DisplayFilterString += AndAlias + strChsKey + "='" + objValue.ToString() + "'";
                    }
                    else if (ColType == typeof(bool))
                    {
                        DisplayFilterString += AndAlias + strChsKey + "='" + objValue.ToString() + "'";
                    }
                }
                // Cuts the separator added before the first clause. With one entry 名称=A, " AND
                // 名称='A'" becomes "名称='A'". An empty dictionary leaves "".
                if (DisplayFilterString.Length > AndAlias.Length) DisplayFilterString = DisplayFilterString.Substring(AndAlias.Length);
                return DisplayFilterString;
            }
            catch { return ""; }
        }
        /// <summary>
        /// 通过英文（SQL格式）过滤字符串和过滤项字典获取中文（界面显示）过滤字符串
        /// </summary>
        /// <param name="EnDisplayFilterString">英文（SQL格式）过滤字符串</param>
        /// <param name="AllFilterItemDict">过滤项字典(集合对应的枚举项为：chinese，English，type)</param>
        /// <returns>中文（界面显示）过滤字符串</returns>
        public static string GetChsDisplayFilterString(string EnDisplayFilterString, Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            try
            {
                // Renames fields from English to Chinese. Values are not matched on purpose,
                // because the pattern only hits a name at the start of the string or right after "
                // AND " and directly before '='.
                string strChsFilter = EnDisplayFilterString;
                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>.KeyCollection keys = AllFilterItemDict.Keys;
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> key in keys)
                {
                    string strChsKey = key.Key;
                    string strEnKey = key.Value.Key;
                    // Example: with key (名称, (NAME, string)), "NAME='A' AND TYPE='B'" becomes
                    // "名称='A' AND TYPE='B'"; group 1 keeps the separator that was matched. Keys
                    // are applied one after another to the running result.
                    if (strChsFilter.Contains(strEnKey)) strChsFilter = Regex.Replace(strChsFilter, "(^| AND )" + Regex.Escape(strEnKey) + "=", "${1}" + strChsKey + "=");
                }
                return strChsFilter;
            }
            catch { return ""; }
        }
        /// <summary>
        /// 通过已选过滤项字典获取英文（SQL格式）过滤字符串
        /// </summary>
        /// <param name="SelectFilterItemDict">已选过滤项字典</param>
        /// <param name="AllFilterItemDict">过滤项字典(集合对应的枚举项为：chinese，English，type)</param>
        /// <returns>英文（SQL格式）过滤字符串</returns>
        public static string GetEnDisplayFilterString(Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object> SelectFilterItemDict, Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            try
            {
                // Goes through the Chinese form so that both string forms share the same clause
                // layout and quoting; only the field names differ.
                string strChsFilter = GetChsDisplayFilterString(SelectFilterItemDict);
                // No selected fields, or a failure while building the string, gives an empty
                // English filter.
                if (strChsFilter == "") return "";

                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>.KeyCollection keys = AllFilterItemDict.Keys;
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> key in keys)
                {
                    string strChsKey = key.Key;
                    string strEnKey = key.Value.Key;
                    // Same rename as the English-to-Chinese overload with the direction reversed:
                    // 名称='A' becomes NAME='A'.
                    if (strChsFilter.Contains(strChsKey)) strChsFilter = Regex.Replace(strChsFilter, "(^| AND )" + Regex.Escape(strChsKey) + "=", "${1}" + strEnKey + "=");
                }
                return strChsFilter;
            }
            catch { return ""; }
        }
        /// <summary>
        /// 通过中文（界面显示）过滤字符串和过滤项字典获取英文（SQL格式）过滤字符串
        /// </summary>
        /// <param name="ChsDisplayFilterString">中文（界面显示）过滤字符串</param>
        /// <param name="AllFilterItemDict">过滤项字典(集合对应的枚举项为：chinese，English，type)</param>
        /// <returns>英文（SQL格式）过滤字符串</returns>
        public static string GetEnDisplayFilterString(string ChsDisplayFilterString, Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> AllFilterItemDict)
        {
            try
            {
                string strEnFilter = ChsDisplayFilterString;
                // An empty input returns at once; a null input throws on Contains below and is
                // turned into "" by the catch.
                if (strEnFilter == "") return "";

                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>.KeyCollection keys =AllFilterItemDict.Keys;
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> key in keys)
                {
                    string strChsKey = key.Key;
                    string strEnKey = key.Value.Key;
                    // The Contains test only skips fields whose name is absent; the regex still
                    // decides whether the name stands in field position.
                    if (strEnFilter.Contains(strChsKey)) strEnFilter = Regex.Replace(strEnFilter, "(^| AND )" + Regex.Escape(strChsKey) + "=", "${1}" + strEnKey + "=");
                }
                return strEnFilter;
            }
            catch { return ""; }
        }
        /// <summary>
        /// 根据过滤类型获取过滤类型中文名称
        /// </summary>
        /// <param name="FilterEditType">过滤类型</param>
        /// <returns>过滤类型中文名称</returns>
        private string GetFilterEditTypeName(EnumFilterEditType FilterEditType)
        {
            // Gives the Chinese caption for the window title; an unknown value returns "", leaving
            // the title ending in "-".
            switch (FilterEditType)
            {
                case EnumFilterEditType.DugFaceInfo: // 掘进面信息
                    return "掘进面信息";
                case EnumFilterEditType.DugLogInfo: // 掘进日志信息
                    return "掘进日志信息";
                case EnumFilterEditType.MeasureLogInfo: //巷道测量日志信息
                    return "巷道测量日志信息";
                case EnumFilterEditType.CoalFaceInfo: // 采煤面信息
                    return "采煤面信息";
                case EnumFilterEditType.CoalLogInfo: //采煤日志信息
                    return "采煤日志信息";
                default: return "";
            }
        }
        /// <summary>
        /// 将过滤项字典加载到字段选择UI
        /// </summary>
        /// <returns>是否加载成功</returns>
        private bool LoadAllFilterItemDictToUI()
        {
            try
            {
                // One row per field plus one spare. The column count is reset to the two columns
                // used: checkbox on the left, value control on the right.
                tlpFilterItems.RowCount = m_AllFilterItemDict.Count + 1;
                tlpFilterItems.ColumnCount = 2;

                int rowIndex = 0;
                Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>>.KeyCollection FilterItemKeys = m_AllFilterItemDict.Keys;
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> key in FilterItemKeys)
                {
                    string strChsName = key.Key;
                    string strEnName = key.Value.Key;
                    Type ColType = key.Value.Value;

                    CheckBox chkName = new CheckBox();
                    // The English name is carried in the control name after a fixed prefix, and
                    // the column type in Tag. The event handlers rebuild the full dictionary key
                    // from Text, Name and Tag.
                    chkName.Name = CCheckBoxCtrlPrefix + strEnName;
                    chkName.Text = strChsName;
                    chkName.Visible = true;
                    chkName.Dock = DockStyle.Fill;
                    chkName.TextAlign = ContentAlignment.MiddleRight;
                    chkName.Tag = ColType;
                    chkName.CheckStateChanged += new EventHandler(FilterCheckBox_CheckStateChanged);

                    List<object> items = m_AllFilterItemDict[key];
                    // A field with no allowed items gets no controls and is never registered in
                    // the lookup dictionaries, but its row index is still used, leaving a blank
                    // row. A repeated Chinese name makes the Add below throw, which stops the
                    // build and returns false.
                    if (items != null && items.Count > 0)
                    {
                        tlpFilterItems.Controls.Add(chkName, 0, rowIndex);
                        m_CheckBoxControlDict.Add(strChsName, chkName);
                        // String, integer, short and Boolean fields pick from a fixed drop-down
                        // list of the allowed values shown as text. The list stays disabled until
                        // the checkbox is ticked.
                        if (ColType == typeof(string) || ColType == typeof(int) || ColType == typeof(short) || ColType == typeof(bool))
                        {
                            ComboBox cboValue = new ComboBox();
                            cboValue.Name = CComboBoxCtrlPrefix + strEnName;
                            cboValue.Visible = true;
                            cboValue.Enabled = false;
                            cboValue.DropDownStyle = ComboBoxStyle.DropDownList;
                            cboValue.Dock = DockStyle.Fill;
                            cboValue.Tag = strChsName;
                            cboValue.SelectedIndexChanged += new EventHandler(FilterComboBox_SelectedIndexChanged);
                            foreach (object item in items)
                            {
                                cboValue.Items.Add(item.ToString());
                            }
                            // The change handler is already attached, but the event does nothing
                            // here because the field is not yet in the selected dictionary.
                            if (cboValue.Items.Count > 0) cboValue.SelectedIndex = 0;

                            tlpFilterItems.Controls.Add(cboValue, 1, rowIndex);
                            m_ValueControlDict.Add(strChsName, cboValue);
                        }
                        else if (ColType == typeof(DateTime))
                        {
                            DateTimePicker datValue = new DateTimePicker();
                            datValue.Name = CDateTimePickerCtrlPrefix + strEnName;
                            // The picker starts at the time taken from
                            // WFMDBUtil.GetServerDateTime. Its change handler is attached only
                            // after this, so this assignment raises no filter update.
                            datValue.Value = WFMDBUtil.GetServerDateTime();
                            datValue.Visible = true;
                            datValue.Enabled = false;
                            datValue.Tag = strChsName;
                            datValue.Dock = DockStyle.Fill;
                            datValue.ValueChanged += new EventHandler(FilterDateTimePicker_SelectedValueChanged);

                            tlpFilterItems.Controls.Add(datValue, 1, rowIndex);
                            m_ValueControlDict.Add(strChsName, datValue);
                        }
                    }
                    // Each row has a fixed height of 26. The designer already created two row
                    // styles, so existing ones are replaced and the rest are appended.
                    RowStyle rowStyle = new RowStyle(SizeType.Absolute, 26);
                    if (rowIndex < tlpFilterItems.RowStyles.Count) tlpFilterItems.RowStyles[rowIndex] = rowStyle;
                    else tlpFilterItems.RowStyles.Add(rowStyle);
                    rowIndex++;
                }

                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 将已选择字符串设置到UI上
        /// </summary>
        /// <returns>是否设置成功</returns>
        private bool LoadSelectFilterStringToUI()
        {
            try
            {
                // The keys are copied because the control changes below raise handlers that write
                // back into m_SelectFilterItemDict while the loop runs.
                List<KeyValuePair<string, KeyValuePair<string, Type>>> SelectFilterItemKeys = new List<KeyValuePair<string, KeyValuePair<string, Type>>>(m_SelectFilterItemDict.Keys);
                foreach (KeyValuePair<string, KeyValuePair<string, Type>> skey in SelectFilterItemKeys)
                {
                    string strChsName = skey.Key;
                    string strEnName = skey.Value.Key;
                    Type ColType = skey.Value.Value;

                    object objValue = m_SelectFilterItemDict[skey];

                    if (m_CheckBoxControlDict.ContainsKey(strChsName))
                    {
                        CheckBox chkName = m_CheckBoxControlDict[strChsName];
                        // Ticking the box raises FilterCheckBox_CheckStateChanged, which finds the
                        // key already selected and so neither adds it nor enables the value
                        // control. That is why enabling is done explicitly below.
                        chkName.Checked = true;
                        Control ctlValue = m_ValueControlDict[strChsName];
                        if (ctlValue is ComboBox)
                        {
                            ComboBox cboValue = (ComboBox)ctlValue;
                            // Setting Text to an item in the list selects it, and the change
                            // handler rewrites the same value into the dictionary. A value not in
                            // the list leaves the box ticked with its control disabled.
                            if (cboValue.Items.Count > 0 && cboValue.Items.Contains(objValue.ToString()))
                            {
                                cboValue.Text = objValue.ToString();
                                cboValue.Enabled = true;
                            }
                        }
                        else
                        {
                            DateTimePicker datValue = (DateTimePicker)ctlValue;
                            // Setting Value raises the picker handler, which replaces the stored
                            // value with the picker time formatted as yyyy-MM-dd HH:mm:ss.
                            datValue.Value = Convert.ToDateTime(objValue);
                            datValue.Enabled = true;
                        }
                    }
                    else
                    {
                        CheckBox chkName = m_CheckBoxControlDict[strChsName];
                        chkName.Checked = false;
                        Control ctlValue = m_ValueControlDict[strChsName];
                        if (ctlValue is ComboBox)
                        {
                            ComboBox cboValue = (ComboBox)ctlValue;
                            cboValue.Enabled = false;
                            cboValue.SelectedIndex = 0;
                        }
                        else
                        {
                            DateTimePicker datValue = (DateTimePicker)ctlValue;
                            datValue.Value = WFMDBUtil.GetServerDateTime();
                            datValue.Enabled = false;
                        }
                    }
                }
                return true;
            }
            catch { return false; }
        }
        /// <summary>
        /// 过滤项多选框选择重发生变化时触发并记录过滤项
        /// </summary>
        private void FilterCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the dictionary key from the control: Text is the Chinese name, Name
                // minus the "chk" prefix is the English name, and Tag is the column type.
                CheckBox chkName = sender as CheckBox;
                string strChsName = chkName.Text;
                string strEnName = chkName.Name.Substring(CCheckBoxCtrlPrefix.Length);
                Type ColType = (Type)chkName.Tag;
                KeyValuePair<string, KeyValuePair<string, Type>> objKey = new KeyValuePair<string, KeyValuePair<string, Type>>(strChsName, new KeyValuePair<string, Type>(strEnName, ColType));
                if (chkName.CheckState == CheckState.Checked)
                {
                    // A field is added only if it is not already selected and the rebuilt key
                    // exists in the full field dictionary. Its first value is whatever its control
                    // currently shows.
                    if (!m_SelectFilterItemDict.ContainsKey(objKey) && m_AllFilterItemDict.ContainsKey(objKey))
                    {
                        if (ColType != typeof(DateTime))
                        {
                            ComboBox cboValue = (ComboBox)m_ValueControlDict[strChsName];
                            m_SelectFilterItemDict.Add(objKey, cboValue.Text.Trim());
                            cboValue.Enabled = true;
                        }
                        else
                        {
                            DateTimePicker datValue = (DateTimePicker)m_ValueControlDict[strChsName];
                            // Date values are kept as strings in a fixed format, the same format
                            // the picker handler writes.
                            m_SelectFilterItemDict.Add(objKey, datValue.Value.ToString("yyyy-MM-dd HH:mm:ss"));
                            datValue.Enabled = true;
                        }
                    }
                }
                else
                {
                    // Unticking removes the field from the filter and disables its control; the
                    // value shown stays for the next time it is ticked.
                    if (m_SelectFilterItemDict.ContainsKey(objKey))
                    {
                        m_SelectFilterItemDict.Remove(objKey);
                        Control ctlValue = m_ValueControlDict[strChsName];
                        ctlValue.Enabled = false;
                    }
                }

                // 返回新UI过滤字符串
                txtFilterExpress.Text = GetChsDisplayFilterString(m_SelectFilterItemDict);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 过滤项组合框选择重发生变化时触发并记录过滤项
        /// </summary>
        private void FilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBox cboValue = sender as ComboBox;
                string strChsName = cboValue.Tag.ToString();
                string strEnName = cboValue.Name.Substring(CComboBoxCtrlPrefix.Length);
                string strValue = cboValue.Text.Trim();
                CheckBox chkName = m_CheckBoxControlDict[strChsName];
                Type ColType = (Type)chkName.Tag;
                KeyValuePair<string, KeyValuePair<string, Type>> objKey = new KeyValuePair<string, KeyValuePair<string, Type>>(strChsName, new KeyValuePair<string, Type>(strEnName, ColType));
                // A value change counts only for ticked fields; choosing a value while the box is
                // unticked leaves the filter unchanged until the box is ticked.
                if (m_SelectFilterItemDict.ContainsKey(objKey))
                {
                    m_SelectFilterItemDict[objKey] = strValue;
                    // 返回新UI过滤字符串
                    txtFilterExpress.Text = GetChsDisplayFilterString(m_SelectFilterItemDict);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 过滤项时间控件值发生变化时触发并记录过滤项
        /// </summary>
        private void FilterDateTimePicker_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                DateTimePicker datValue = sender as DateTimePicker;
                string strChsName = datValue.Tag.ToString();
                string strEnName = datValue.Name.Substring(CDateTimePickerCtrlPrefix.Length);
                // Uses the same fixed format as when the field is first ticked, so the stored form
                // does not depend on how the value was set.
                string strValue = datValue.Value.ToString("yyyy-MM-dd HH:mm:ss");
                CheckBox chkName = m_CheckBoxControlDict[strChsName];
                Type ColType = (Type)chkName.Tag;
                KeyValuePair<string, KeyValuePair<string, Type>> objKey = new KeyValuePair<string, KeyValuePair<string, Type>>(strChsName, new KeyValuePair<string, Type>(strEnName, ColType));
                if (m_SelectFilterItemDict.ContainsKey(objKey))
                {
                    m_SelectFilterItemDict[objKey] = strValue;
                    // 返回新UI过滤字符串
                    txtFilterExpress.Text = GetChsDisplayFilterString(m_SelectFilterItemDict);
                }
            }
            catch
            {
            }
        }

        #endregion

        #region 内部全局变量

        /// <summary>
        /// The caller's field dictionary: key is (Chinese name, (English name, column type)), value
        /// is the list of allowed values.
        /// </summary>
        private Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, List<object>> m_AllFilterItemDict = null;
        /// <summary>
        /// The current selection, same key shape as m_AllFilterItemDict, with the chosen value as a
        /// string (dates in yyyy-MM-dd HH:mm:ss once set from the picker). The expression box and
        /// NewEnDisplayFilter are both built from it.
        /// </summary>
        private Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object> m_SelectFilterItemDict = new Dictionary<KeyValuePair<string, KeyValuePair<string, Type>>, object>();
        private string m_OldChsDisplayFilter = "";
        private string m_NewChsDisplayFilter = "";
        /// <summary>
        /// Row checkboxes keyed by Chinese name; only fields with at least one allowed item are
        /// present.
        /// </summary>
        private Dictionary<string, CheckBox> m_CheckBoxControlDict = new Dictionary<string, CheckBox>();
        /// <summary>
        /// Value control per Chinese name, either a ComboBox or a DateTimePicker; the handlers cast
        /// to the type by column type.
        /// </summary>
        private Dictionary<string, Control> m_ValueControlDict = new Dictionary<string, Control>();
        /// <summary>
        /// Control-name prefixes; the handlers strip them by length to recover the English field
        /// name.
        /// </summary>
        private const string CCheckBoxCtrlPrefix = "chk";
        private const string CComboBoxCtrlPrefix = "cbo";
        private const string CDateTimePickerCtrlPrefix = "dtp";

        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// Designer container; this form adds nothing to it, so Dispose only releases it when it
        /// exists.
        /// </summary>
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private Button btnCancel;
        private Button btnOK;
        private SplitContainer splitContainer2;
        private TableLayoutPanel tlpFilterItems;
        private TextBox txtFilterExpress;

        /// <summary>
        /// Disposes the designer container on explicit disposal, then lets the base form dispose
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the top part of a horizontal split is split again, with the field table on the
        /// left and the read-only expression box on the right. OK and Cancel sit in the bottom
        /// part. The form is a fixed dialog centred on its parent, and Load is wired to
        /// frmFilterEditor_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.splitContainer2 = new SplitContainer();
            this.tlpFilterItems = new TableLayoutPanel();
            this.txtFilterExpress = new TextBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            this.splitContainer1.Size = new Size(591, 213);
            this.splitContainer1.SplitterDistance = 155;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Location = new Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.tlpFilterItems);
            this.splitContainer2.Panel2.Controls.Add(this.txtFilterExpress);
            this.splitContainer2.Size = new Size(591, 155);
            this.splitContainer2.SplitterDistance = 283;
            this.splitContainer2.TabIndex = 0;
            // 
            // tlpFilterItems
            // 
            this.tlpFilterItems.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tlpFilterItems.ColumnCount = 2;
            this.tlpFilterItems.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.55319F));
            this.tlpFilterItems.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 57.44681F));
            this.tlpFilterItems.Dock = DockStyle.Fill;
            this.tlpFilterItems.Location = new Point(0, 0);
            this.tlpFilterItems.Name = "tlpFilterItems";
            this.tlpFilterItems.RowCount = 2;
            this.tlpFilterItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tlpFilterItems.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tlpFilterItems.Size = new Size(283, 155);
            this.tlpFilterItems.TabIndex = 0;
            // 
            // txtFilterExpress
            // 
            this.txtFilterExpress.Dock = DockStyle.Fill;
            this.txtFilterExpress.Location = new Point(0, 0);
            this.txtFilterExpress.Multiline = true;
            this.txtFilterExpress.Name = "txtFilterExpress";
            this.txtFilterExpress.ReadOnly = true;
            this.txtFilterExpress.Size = new Size(304, 155);
            this.txtFilterExpress.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(229, 25);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(127, 25);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // frmFilterEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(591, 213);
            this.Controls.Add(this.splitContainer1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "frmFilterEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "设置显示过滤字符串";
            this.Load += new EventHandler(this.frmFilterEditor_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
