/*
 * Drives Windows Forms from tests through reflection. Field reads a field and Invoke calls a
 * method whatever its visibility, and Click calls a handler with a null sender. AnswerDialogs runs
 * an action while a timer closes each modal window it opens.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage.Tests
{
    /// <summary>
    /// 窗体测试：读取私有字段、调用事件处理方法、自动回答弹出的消息框和对话框
    /// </summary>
    static class TestUI
    {
        const BindingFlags CAllInstance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Field<T>(object Owner, string Name)
        {
            // GetField returns null for an unknown name, which fails here, and it does not find
            // private fields declared on a base class; the cast throws if the field's type is not
            // T.
            return (T)Owner.GetType().GetField(Name, CAllInstance).GetValue(Owner);
        }

        public static object Invoke(object Owner, string Name, params object[] Args)
        {
            return Owner.GetType().GetMethod(Name, CAllInstance).Invoke(Owner, Args);
        }

        /// <summary>
        /// 点击按钮一类的处理方法 (object sender, EventArgs e)
        /// </summary>
        public static void Click(object Owner, string Handler)
        {
            Invoke(Owner, Handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// 运行 Action，期间弹出的模态窗口以 Answer 关闭；返回这些窗口的文字（消息框为其消息）
        /// </summary>
        public static List<string> AnswerDialogs(Action Action, DialogResult Answer)
        {
            List<string> Shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread's message loop, and a modal ShowDialog
            // keeps pumping that loop, so Tick runs while Action is blocked inside the dialog.
            Timer Closer = new Timer();
            Closer.Interval = 100;
            Closer.Tick += delegate
            {
                // The open forms are copied first because answering a dialog can change
                // Application.OpenForms while the loop runs.
                foreach (Form OpenForm in new List<Form>(EnumForms()))
                {
                    if (!OpenForm.Modal || !OpenForm.Visible) continue;
                    FieldInfo MessageField = OpenForm.GetType().GetField("msgbox_text", CAllInstance);
                    // A form with a msgbox_text field is recorded by that field's value, and any
                    // other form by its caption.
                    Shown.Add(MessageField != null ? (string)MessageField.GetValue(OpenForm) : OpenForm.Text);
                    // Setting DialogResult on a modal form ends its ShowDialog with Answer, which
                    // returns control to Action.
                    OpenForm.DialogResult = Answer;
                }
            };
            Closer.Start();
            try { Action(); }
            finally { Closer.Stop(); Closer.Dispose(); }
            return Shown;
        }

        static IEnumerable<Form> EnumForms()
        {
            foreach (Form OpenForm in Application.OpenForms) yield return OpenForm;
        }
    }
}
