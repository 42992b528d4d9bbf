using System.Windows.Forms;
using VelroVo;
using VelroVo.Classes;
using Xunit;

namespace VelroVo.Tests
{
    /// <summary>
    /// The stored database settings: the password is saved encrypted with Program.m_Key and only a
    /// DBAccess built with that key reads it back.
    /// </summary>
    [Collection("Settings")]
    public class DatabaseSettingsTests
    {
        [Fact]
        public void SavedPasswordReadsBackOnlyWithTheProgramKey()
        {
            DBAccess db = new DBAccess(Program.m_Key);
            db.ServerName = "127.0.0.1,1";
            db.DatabaseName = "Deliveries";
            db.Logon = "someone";
            db.Password = "s3cret=pw";
            Assert.True(db.SaveDatabaseSettings());
            Assert.NotEqual("s3cret=pw", Properties.Settings.Default.Password);

            TextBox txt = new TextBox();
            new DBAccess(Program.m_Key).FillPasswordTextbox(ref txt);
            Assert.Equal("s3cret=pw", txt.Text);
            Assert.True(txt.UseSystemPasswordChar);

            TextBox other = new TextBox();
            new DBAccess("another key").FillPasswordTextbox(ref other);
            Assert.Equal("", other.Text);
        }
    }
}
