/*
 * Drives frmPrincipal through its controls under xUnit and checks the device calls it makes by
 * capturing what the FTDI class prints. Abrir sets FTDI_DEVICE, sends Console.Out into salida,
 * then builds and shows a form, which it records in forms. Each test picks a drive with Check or
 * Pasos, clicks buttons, compares Sent against expected lines and reads the edTest log. Dispose
 * closes any form still open, then restores the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The device stand-in reports on the shared Console, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MacroRailTest.Tests
{
    public class frmPrincipalTests : IDisposable
    {
        /// <summary>
        /// An expected rail frame is Frame, then one direction byte, then Diez or Uno; after btUp
        /// that byte is 00, after btDown it is 01.
        /// </summary>
        const string Frame = "Write 55 10 00 01 07 ";
        const string Diez = " 02 01 00 00 20 41 69";
        const string Uno = " 02 01 00 00 80 3F 69";

        readonly StringWriter salida = new StringWriter();
        /// <summary>
        /// Kept so Dispose can put the console back after salida has captured everything.
        /// </summary>
        readonly TextWriter consola = Console.Out;
        readonly List<frmPrincipal> forms = new List<frmPrincipal>();
        frmPrincipal form;

        void Abrir(string device)
        {
            // Passing null removes the variable, which FTDI reads as no device.
            Environment.SetEnvironmentVariable("FTDI_DEVICE", device);
            Console.SetOut(salida);
            form = new frmPrincipal();
            forms.Add(form);
            // Showing the form makes its buttons visible, which PerformClick needs before it
            // raises Click.
            form.Show();
        }

        void Click(string name, int veces = 1)
        {
            for (int c = 0; c < veces; c++) ((Button)form.Controls[name]).PerformClick();
        }

        void Check(string name) { ((RadioButton)form.Controls[name]).Checked = true; }

        void Pasos() { ((ListBox)form.Controls["listaPasos"]).SelectedIndex = 0; }

        bool Enabled(string name) { return form.Controls[name].Enabled; }

        string Log { get { return form.Controls["edTest"].Text; } }

        // What the program sent since the last call, one line a device call, without "FTDI ".
        string[] Sent()
        {
            string s = salida.ToString();
            salida.GetStringBuilder().Clear();
            // "FTDI " is five characters, so "FTDI Write 06\r\n" yields "Write 06"; splitting on
            // both \r and \n drops the empty pieces of each CRLF.
            return s.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Substring(5)).ToArray();
        }

        public void Dispose()
        {
            // Forms are closed while output still goes to salida, so the calls they make on
            // closing are not printed to the real console.
            foreach (frmPrincipal f in forms) if (!f.IsDisposed) f.Close();
            Console.SetOut(consola);
        }

        [Fact]
        public void DirectDriveWalksTheUnipolarTable()
        {
            Abrir("FT232R USB UART");
            Pasos();
            // Only the first click sets the bit mode; the fifth write repeats the first, so the
            // table wraps after four entries.
            Click("btUp", 5);
            Assert.Equal(new[] { "SetBitMode 0F 01", "Write 06", "Write 03", "Write 09", "Write 0C", "Write 06" }, Sent());
            Click("btDown", 2);
            Assert.Equal(new[] { "Write 0C", "Write 09" }, Sent());
            ((CheckBox)form.Controls["btAntihorario"]).Checked = true;
            Click("btUp");
            Click("btDown");
            // With btAntihorario checked, Up steps back through the table (09 to 03) and Down
            // steps forward.
            Assert.Equal(new[] { "Write 03", "Write 09" }, Sent());
            Assert.Contains("> Move one step Up - Counterclockwise\r\n", Log);
        }

        [Fact]
        public void BipolarTablesAndBipolarBPhasePullBack()
        {
            Abrir("FT232R USB UART");
            Pasos();
            Check("rbBipolarA");
            Click("btUp", 4);
            Assert.Equal(new[] { "SetBitMode 0F 01", "Write 0A", "Write 0C", "Write 05", "Write 03" }, Sent());
            Check("rbBipolarB");
            Click("btDown");
            Click("btUp", 2);
            Click("btDown");
            // In BipolarB each click produces two writes, so four clicks give eight lines.
            Assert.Equal(new[] { "Write 0F", "Write 08", "Write 06", "Write 02", "Write 07", "Write 02", "Write 0C", "Write 08" }, Sent());
        }

        [Theory]
        [InlineData("StackShot", false)]
        [InlineData("FT232R USB UART", true)]
        public void RailControllerFramesAndLock(string device, bool libre)
        {
            Abrir(device);
            Check("rbStackShot");
            Click("btUp");
            Click("btDown");
            Assert.Equal(new[] { "SetBitMode FF 20", Frame + "00" + Diez, Frame + "01" + Diez }, Sent());
            Assert.Contains("> Found " + device + "\r\n", Log);
            // Only the "StackShot" description disables the three direct-drive choices;
            // rbServoMotor is disabled either way.
            foreach (string rb in new[] { "rbUnipolar", "rbBipolarA", "rbBipolarB" }) Assert.Equal(libre, Enabled(rb));
            Assert.False(Enabled("rbServoMotor"));
            Assert.True(Enabled("rbStackShot") && ((RadioButton)form.Controls["rbStackShot"]).Checked);
        }

        [Fact]
        public void StartTestSendsEightRailMoves()
        {
            Abrir("StackShot");
            Check("rbStackShot");
            Click("btStart");
            // btStart sends two moves with 00 and then four with 01, then two more with 00.
            Assert.Equal(new[] { "SetBitMode FF 20", Frame + "00" + Uno, Frame + "00" + Diez, Frame + "01" + Diez, Frame + "01" + Uno,
                Frame + "01" + Uno, Frame + "01" + Diez, Frame + "00" + Diez, Frame + "00" + Uno }, Sent());
            Assert.EndsWith("> End automatic test...\r\n", Log);
        }

        [Fact]
        public void ClosingReleasesTheDevices()
        {
            Abrir("FT232R USB UART");
            Pasos();
            Click("btUp");
            form.Close();
            // Closing after a direct step writes 00 before Close; the rail controller instead sets
            // bit mode F0 20.
            Assert.Equal(new[] { "SetBitMode 0F 01", "Write 06", "Write 00", "Close" }, Sent());
            Abrir("StackShot");
            Check("rbStackShot");
            Click("btUp");
            form.Close();
            Assert.Equal(new[] { "SetBitMode FF 20", Frame + "00" + Diez, "SetBitMode F0 20", "Close" }, Sent());
        }

        [Fact]
        public void FailedSetupClosesTheDeviceAndSendsNothing()
        {
            // FTDI then answers FT_IO_ERROR to SetBitMode; the finally clears it so the later
            // click and other tests see success.
            Environment.SetEnvironmentVariable("FTDI_FAIL", "SetBitMode");
            try
            {
                Abrir("FT232R USB UART");
                Pasos();
                Click("btUp");
                // After the failed bit-mode call the form closes the device and writes nothing.
                Assert.Equal(new[] { "SetBitMode 0F 01", "Close" }, Sent());
                Abrir("StackShot");
                Check("rbStackShot");
                Click("btUp");
                Assert.Equal(new[] { "SetBitMode FF 20", "Close" }, Sent());
                Assert.DoesNotContain("Open USB port successful", Log);
            }
            finally { Environment.SetEnvironmentVariable("FTDI_FAIL", null); }
            Click("btUp");
            // The same form sets the device up again on the next click, so a failed setup is not
            // remembered.
            Assert.Equal(new[] { "SetBitMode FF 20", Frame + "00" + Diez }, Sent());
        }

        [Fact]
        public void NoDeviceLogsAndSendsNothing()
        {
            Abrir(null);
            Check("rbStackShot");
            Click("btUp");
            Check("rbUnipolar");
            Click("btUp");
            Assert.Empty(Sent());
            // Each of the two clicks logs its own message.
            Assert.Equal(2, Log.Split('\n').Count(l => l.Contains("> Unable to access to FTDI USB Port")));
            Environment.SetEnvironmentVariable("FTDI_DEVICE", "FT232R USB UART");
            Click("btUp");
            // The device is looked up again on this click, so one connected after the form opened
            // is still found.
            Assert.Equal(new[] { "SetBitMode 0F 01", "Write 06" }, Sent());
        }
    }
}
