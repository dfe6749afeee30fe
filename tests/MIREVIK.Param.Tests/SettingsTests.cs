/*
 * A form's settings through FormBase and DBXml: saved by one form, read by a new one of its type.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace MIREVIK.Param.Tests
{
    public class SettingsTests
    {
        readonly ZENLETECParam param;

        public SettingsTests()
        {
            TestForm.EnterNewDir();
            param = new ZENLETECParam();
        }

        [Fact]
        public void SavedSettingsAreReadByNewForm()
        {
            TestForm f = new TestForm(param);
            f.EditParam("Name", "x");
            // Editing an existing key replaces its value instead of adding a second item.
            f.EditParam("Name", "abc");
            f.EditParam("Count", "42");
            f.EditParam("Flag", "True");
            f.SaveParam();
            // Changed after the save, so it lives only in f's memory.
            f.EditParam("Unsaved", "1");

            // A new form of the same type reads the file that f saved.
            TestForm g = new TestForm(param);
            int i;
            bool b;
            Assert.Equal("abc", g.GetParam("Name"));
            Assert.True(g.GetIntParam("Count", out i));
            Assert.Equal(42, i);
            // "abc" is not a number, so the parse reports false.
            Assert.False(g.GetIntParam("Name", out i));
            Assert.True(g.GetBoolParam("Flag", out b) && b);
            Assert.Equal("", g.GetParam("Unsaved"));
        }

        [Fact]
        public void RenameAndDelete()
        {
            TestForm f = new TestForm(param);
            f.EditParam("A", "1");
            f.EditParam("B", "2");
            f.EditParamKey("A", "A2");
            // Renaming a key that isn't there does nothing.
            f.EditParamKey("None", "X");
            f.DelParam("B");
            f.SaveParam();

            TestForm g = new TestForm(param);
            // After the rename the old key is gone and the value is under the new one.
            Assert.Equal("", g.GetParam("A"));
            Assert.Equal("1", g.GetParam("A2"));
            Assert.Equal("", g.GetParam("B"));
        }

        [Fact]
        public void ListParams()
        {
            TestForm f = new TestForm(param);
            f.EditParam("Color.Back", "White");
            f.EditParam("Size", "10");
            f.EditParam("Color.Fore", "Black");
            List<string> all = new List<string>(), colors = new List<string>();
            f.EnmuParam((k, v) => all.Add(k + "=" + v));
            // Keys match on the keyword anywhere in them, so Size is left out.
            f.ListKeyWordParam("Color", (k, v) => colors.Add(k + "=" + v));
            // Items come back in the order they were added, not sorted.
            Assert.Equal(new[] { "Color.Back=White", "Size=10", "Color.Fore=Black" }, all);
            Assert.Equal(new[] { "Color.Back=White", "Color.Fore=Black" }, colors);
        }

        [Fact]
        public void ShowConfigSaves()
        {
            TestForm f = new TestForm(param);
            f.EditParam("Port", "9");
            // ShowConfig saves on OK, since a new form reads "9" with no SaveParam call.
            Assert.Equal(DialogResult.OK, f.ShowConfig());
            Assert.Equal("9", new TestForm(param).GetParam("Port"));
        }
    }
}
