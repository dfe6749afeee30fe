/*
 * Test helpers: a FormBase subclass made with (param, PathName) as a program's forms are, which
 * opens FormBase's protected helpers to the tests, and a fresh current directory for each test.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MIREVIK.Param;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIREVIK.Param.Tests
{
    public class TestForm : FormBase
    {
        public int LoadedLanguage = -1;

        public TestForm(ZENLETECParam param) : base(param, "Tests") { }

        public override void LoadLanguage(int LangIndex) { LoadedLanguage = LangIndex; }

        protected override bool KeyShortcut(Keys keyData) { return keyData == Keys.F5; }

        public bool PressKey(Keys keyData) { Message msg = new Message(); return ProcessCmdKey(ref msg, keyData); }
        public new void EditParam(string sKey, string sValue) { base.EditParam(sKey, sValue); }
        public new void EditParamKey(string sKey, string sNewKey) { base.EditParamKey(sKey, sNewKey); }
        public new void DelParam(string sKey) { base.DelParam(sKey); }
        public new void SaveParam() { base.SaveParam(); }
        public new string GetParam(string sKey) { return base.GetParam(sKey); }
        public new bool GetIntParam(string sKey, out int Param) { return base.GetIntParam(sKey, out Param); }
        public new bool GetBoolParam(string sKey, out bool Param) { return base.GetBoolParam(sKey, out Param); }
        public new void EnmuParam(Action<string, string> OutRow) { base.EnmuParam(OutRow); }
        public new DialogResult ShowMessage(string s, MessageBoxButtons button) { return base.ShowMessage(s, button); }

        /// <summary>
        /// Makes a new empty current directory, so each test has its own Config folder.
        /// </summary>
        public static void EnterNewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mirevik-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }
    }
}
