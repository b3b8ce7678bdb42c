/*
 * Drives a stepper test rig through an FTDI USB chip, either by writing raw pin bytes in bit-bang
 * mode or by sending framed move commands to a StackShot controller. The Up, Down and Start
 * buttons all go through MoverMotor, which chooses the path from the checked radio button and
 * opens the matching device on first use. Bit-bang moves step through phase tables using the
 * shared field mIndice, which keeps the phase position between calls and across motor modes. Each
 * open method reports failure by leaving its device field null, and FormClosed releases any device
 * still held. Progress and errors go to the read-only log box through Log.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Diagnostics;
using FTD2XX_NET;

namespace MacroRailTest
{
    public partial class frmPrincipal : Form
    {
        /// <summary>
        /// Direction selectors passed to MoverMotor; in StackShot_Move the value minus one becomes
        /// the direction byte, so movAvanza sends 0 and movRetrocede sends 1.
        /// </summary>
        public const int movAvanza = 1;
        public const int movRetrocede = 2;
        public int Estado = 0;
        /// <summary>
        /// Return codes of the open, close and move methods.
        /// </summary>
        public const int OK = 1;
        public const int NOTOK = 2;

        /// <summary>
        /// Pack = 1 removes padding, so Marshal.SizeOf gives 1 + 2 + 1 + 1 + 6 + 1 = 12 bytes for
        /// this struct, with ssMover inline taking 6 of them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct ssCmd
        {
            public byte ID;
            public UInt16 Cmd;
            public byte Action;
            public byte DataLen;
            public ssMover Data;
            public byte Checksum;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        public struct ssMover
        {
            public byte Direction;
            public byte Unit;
            public byte Backlash;  // not used
            /// <summary>
            /// Marshals as exactly three inline bytes, which makes ssMover 3 + 3 = 6 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public Byte[] Distance;
        }
        /// <summary>
        /// Bit-bang handle for the Unipolar and Bipolar modes; null means not open, and MoverMotor
        /// opens it on demand.
        /// </summary>
        public FTDI myFtdiDevice;
        /// <summary>
        /// StackShot handle; null means not open. Both this and myFtdiDevice open device index 0,
        /// the first FTDI device found.
        /// </summary>
        public FTDI myFtdiDeviceSS;
        public frmPrincipal()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmPrincipal_Load(object sender, EventArgs e)
        {
            // The step-count box is hidden, so the text set here and by the radio handlers is the
            // count the Up and Down buttons send.
            edNumPasos.Text = "1";
            edNumPasos.Visible = false;
        }

        private void frmPrincipal_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Each handle is released only if its open succeeded; cerrarUSB writes zero to the
            // pins before closing.
            if (myFtdiDevice != null)
            {
                //desliga eixo
                cerrarUSB();
            }
            if (myFtdiDeviceSS != null)
            {
                StackShot_Close();
            }
        }
        /// <summary>
        /// Callers check myFtdiDeviceSS rather than the return value, so every failure path clears
        /// the field before returning NOTOK.
        /// </summary>
        private int StackShot_Open()
        {
            UInt32 ftdiDeviceCount = 0;
            string Description;

            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
            // Create new instance of the FTDI device class
            myFtdiDeviceSS = new FTDI();
            // Determine the number of FTDI devices connected to the machine
            ftStatus = myFtdiDeviceSS.GetNumberOfDevices(ref ftdiDeviceCount);
            // Check status
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                myFtdiDeviceSS = null;
                return NOTOK;
            }
            // Check if we have any devices connected

            if (ftdiDeviceCount == 0)
            {
                myFtdiDeviceSS = null;
                Log("Unable to access to FTDI USB Port");
                return NOTOK;
            }
            // DoEvents between attempts lets the window repaint; opening is tried three times in
            // all before giving up.
            Application.DoEvents();
            // Open first device in our list by index
            ftStatus = myFtdiDeviceSS.OpenByIndex(0);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                Application.DoEvents();
                // Open first device in our list by index
                ftStatus = myFtdiDeviceSS.OpenByIndex(0);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Application.DoEvents();
                    // Open first device in our list by index
                    ftStatus = myFtdiDeviceSS.OpenByIndex(0);
                    if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    {
                        myFtdiDeviceSS = null;
                        Log("Failed to open USB port");
                        return NOTOK;
                    }
                }
            }
            ftStatus = myFtdiDeviceSS.GetDescription(out Description);
            // A description containing "StackShot" locks the UI into StackShot mode; any other
            // description still goes on to the setup below.
            if (Description.IndexOf("StackShot") >= 0)
            {
                rbUnipolar.Enabled = false;
                rbBipolarA.Enabled = false;
                rbBipolarB.Enabled = false;
                rbServoMotor.Enabled = false;
                rbStackShot.Enabled = true;
                rbStackShot.Checked = true;
                listaPasos.Enabled = false;
                btUp.Enabled = true;
                btDown.Enabled = true;
                btAntihorario.Enabled = true;
                btStart.Enabled = true;
            }
            // Mode 0x20 is the library's CBUS bit-bang mode; the baud rate is set only if the mode
            // change succeeded, and a failure in either step closes the device.
            ftStatus = myFtdiDeviceSS.SetBitMode(0xff, 0x20);
            if (ftStatus == FTDI.FT_STATUS.FT_OK) ftStatus = myFtdiDeviceSS.SetBaudRate(38400);

            // Check if the set operation was successful
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                myFtdiDeviceSS.Close();
                myFtdiDeviceSS = null;
                return NOTOK;
            }

            Log("Open USB port successful");
            Log("Access to FTDI USB Port");
            Log("Found " + Description);
            return OK;
        }

        private int StackShot_Close()
        {
            if (myFtdiDeviceSS != null)
            {
                // Writes the same mode 0x20 with a different mask before closing. The field is not
                // cleared, and the result is OK in every case.
                myFtdiDeviceSS.SetBitMode(0xF0, 0x20);
                myFtdiDeviceSS.Close();
            }
            return OK;
        }

        /// <summary>
        /// Opens the same first device as StackShot_Open with the same three-attempt retry, then
        /// configures it for direct pin output.
        /// </summary>
        private int abrirUSB()
        {
            FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
            UInt32 ftdiDeviceCount = 0;

            // Create new instance of the FTDI device class
            myFtdiDevice = new FTDI();
            // Determine the number of FTDI devices connected to the machine
            ftStatus = myFtdiDevice.GetNumberOfDevices(ref ftdiDeviceCount);
            // Check status
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                myFtdiDevice = null;
                return NOTOK;
            }
            // Check if we have any devices connected

            if (ftdiDeviceCount == 0)
            {
                myFtdiDevice = null;
                Log("Unable to access to FTDI USB Port");
                return NOTOK;
            }
            Application.DoEvents();
            // Open first device in our list by index
            ftStatus = myFtdiDevice.OpenByIndex(0);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                Application.DoEvents();
                // Open first device in our list by index
                ftStatus = myFtdiDevice.OpenByIndex(0);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Application.DoEvents();
                    // Open first device in our list by index
                    ftStatus = myFtdiDevice.OpenByIndex(0);
                    if (ftStatus != FTDI.FT_STATUS.FT_OK)
                    {
                        myFtdiDevice = null;
                        Log("Failed to open USB port");
                        return NOTOK;
                    }
                }
            }

            // Mode 0x01 is asynchronous bit-bang with mask 0x0F making the four low pins outputs.
            // From here on a failure returns NOTOK but leaves myFtdiDevice assigned and open.
            ftStatus = myFtdiDevice.SetBitMode(0x0F, 0x01);

            // Check if the set operation was successful
            if (ftStatus != FTDI.FT_STATUS.FT_OK) return NOTOK;

            ftStatus = myFtdiDevice.SetBaudRate(38400);

            // Check if the set operation was successful
            if (ftStatus != FTDI.FT_STATUS.FT_OK) return NOTOK;

            ftStatus = myFtdiDevice.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);

            // Check if the set operation was successful
            if (ftStatus != FTDI.FT_STATUS.FT_OK) return NOTOK;

            ftStatus = myFtdiDevice.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0x00, 0x00);

            // Check if the set operation was successful
            if (ftStatus != FTDI.FT_STATUS.FT_OK) return NOTOK;

            Log("Open USB port successful");
            Log("Access to FTDI USB Port");
            Log("Please, select your engine steps");

            return OK;
        }

        private void cerrarUSB()
        {
            // Drives all output pins low before the handle is closed; myFtdiDevice must be
            // non-null here.
            outUSBDirecto(0);
            myFtdiDevice.Close();
        }



        /// <summary>
        /// Appends a line such as "02:05:09.37 &gt; msg"; the format hh is the 12-hour clock with
        /// no AM/PM, so 14:05 logs as 02:05.
        /// </summary>
        public void Log(string msg)
        {
            try
            {
                // Rebuilds the whole text each call, then moves the caret to the end so the box
                // scrolls to the newest line. Any exception is swallowed so logging never aborts
                // the caller.
                edTest.Text = edTest.Text + DateTime.Now.ToString("hh:mm:ss.ff") + " > " + msg + "\r\n";
                edTest.SelectionStart = edTest.Text.Length;
                edTest.ScrollToCaret();
            }
            catch (Exception) { }
        }
        private void listaPasos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 means the selection was cleared; any real selection only enables the
            // movement controls.
            if (listaPasos.SelectedIndex < 0) return;
            btUp.Enabled = true;
            btDown.Enabled = true;
            btAntihorario.Enabled = true;
            btStart.Enabled = true;
        }

        private void btUp_Click(object sender, EventArgs e)
        {
            // Counterclockwise swaps the direction constant, so Up sends movRetrocede when
            // checked. The count comes from the hidden box, whose text only the code sets.
            if (!btAntihorario.Checked)
            {
                MoverMotor(Convert.ToInt32(edNumPasos.Text), movAvanza);
                Log("Move one step Up");
            }
            else
            {
                MoverMotor(Convert.ToInt32(edNumPasos.Text), movRetrocede);
                Log("Move one step Up - Counterclockwise");
            }
        }

        private void btDown_Click(object sender, EventArgs e)
        {
            if (!btAntihorario.Checked)
            {
                MoverMotor(Convert.ToInt32(edNumPasos.Text), movRetrocede);
                Log("Move one step Down");
            }
            else
            {
                MoverMotor(Convert.ToInt32(edNumPasos.Text), movAvanza);
                Log("Move one step Down - Counterclockwise");
            }
        }

        /// <summary>
        /// Copies a blittable view of a struct into a new array: for ssCmd, len is 12. Returns null
        /// if the copy raises an access violation.
        /// </summary>
        private Byte[] StructureToByteArray(object obj)
        {
            int len = Marshal.SizeOf(obj);
            Byte[] arr = new Byte[len];

            try
            {
                IntPtr ptr = Marshal.AllocHGlobal(len);
                Marshal.StructureToPtr(obj, ptr, true);
                Marshal.Copy(ptr, arr, 0, len);
                Marshal.FreeHGlobal(ptr);
            }
            catch (AccessViolationException ex)
            {
                Log("Error: " + ex.ToString());
                return null;
            }
            return arr;
        }

        /// <summary>
        /// Sends one framed move to the StackShot. Only byte 5 (direction) and bytes 8 to 11
        /// (distance) vary; the rest are fixed as written.
        /// </summary>
        private int StackShot_Move(int Pasos, int Sentido)
        {
            try
            {

                FTDI.FT_STATUS ftStatus = FTDI.FT_STATUS.FT_OK;
                if (myFtdiDeviceSS == null) return NOTOK;

                Byte[] NewCmd = new Byte[13];
                // Pasos is sent as a single-precision float in machine byte order; for example, 10
                // becomes 10.0f, which is 00 00 20 41 on a little-endian machine.
                Byte[] distance = BitConverter.GetBytes(Convert.ToSingle(Pasos));


                NewCmd[0] = 0x55;
                NewCmd[1] = 0x10;
                NewCmd[2] = 0x00;
                NewCmd[3] = 0x01;
                NewCmd[4] = 0x07;
                // movAvanza (1) gives 0 and movRetrocede (2) gives 1.
                NewCmd[5] = (byte)(Sentido - 1);
                NewCmd[6] = 0x02;
                NewCmd[7] = 0x01;
                NewCmd[8] = distance[0];
                NewCmd[9] = distance[1];
                NewCmd[10] = distance[2];
                NewCmd[11] = distance[3];
                NewCmd[12] = 0x69;


                UInt32 numBytesToWrite = 13;
                UInt32 numBytesWritten = 0;
                byte[] readData = new byte[256]; // Holds the result data returned from the 'Read' command in the library

                // Check if any bytes are available to be read
                UInt32 numBytesAvailable = 0;
                UInt32 bytesToRead = 0;
                UInt32 bytesRead = 0;
                // Any bytes already waiting are read and discarded before the new command, so
                // stale replies stay out of the buffer.
                ftStatus = myFtdiDeviceSS.GetRxBytesAvailable(ref numBytesAvailable);
                // Check for error or timeout
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    return NOTOK;
                }
                // If we have any bytes available to read, then read them and append them to readData
                if (numBytesAvailable != 0)
                {
                    // Reads at most 256 bytes per call into readData, which is overwritten each
                    // time; for example, 300 pending bytes are read as 256 then 44.
                    do
                    {
                        bytesToRead = numBytesAvailable;
                        // Set maximum bytes to read per call to 256
                        if (numBytesAvailable > 256)
                            bytesToRead = 256;
                        // Read the data and add the number of bytes read to a counter
                        ftStatus = myFtdiDeviceSS.Read(readData, bytesToRead, ref bytesRead);
                        // Check for error or timeout
                        if (ftStatus != FTDI.FT_STATUS.FT_OK)
                        {
                            return NOTOK;
                        }
                        numBytesAvailable -= bytesToRead;
                    }
                    while (numBytesAvailable != 0);
                }
                // Set read and write timeouts to 1 second

                ftStatus = myFtdiDeviceSS.SetTimeouts(1000, 1000);
                if (ftStatus != FTDI.FT_STATUS.FT_OK)
                {
                    Log("Failed to set timeouts");
                    return NOTOK;
                }

                // Send message
                myFtdiDeviceSS.Write(NewCmd, numBytesToWrite, ref numBytesWritten);

                // Short pause after the write before control returns to the caller.
                Thread.Sleep(10);
                return OK;
            }
            catch (Exception ex)
            {
                Log("Error: " + ex);
                return NOTOK;
            }
        }




        /// <summary>
        /// Moves Pasos steps in direction Sentido on whichever device the checked radio button
        /// selects, opening it first if needed. Errors are logged and returned as NOTOK instead of
        /// thrown.
        /// </summary>
        private int MoverMotor(int Pasos, int Sentido)
        {
            try
            {
                if (rbStackShot.Checked)
                {
                    if (myFtdiDeviceSS == null)
                    {
                        StackShot_Open();
                        // StackShot_Open clears the field on every failure, so a null here means
                        // the open failed.
                        if (myFtdiDeviceSS == null) return NOTOK;
                    }

                    // The StackShot controller takes the whole count in one command instead of one
                    // write per step.
                    StackShot_Move(Pasos, Sentido);
                }
                else
                {
                    if (myFtdiDevice == null)
                    {
                        // A device that opens but cannot be set up is closed again.
                        if (abrirUSB() != OK && myFtdiDevice != null)
                        {
                            myFtdiDevice.Close();
                            myFtdiDevice = null;
                        }
                        if (myFtdiDevice == null) return NOTOK;
                    }

                    // Each entry is written whole as the pin byte for one phase; the order of
                    // entries is the stepping order, so moving backward walks the table in
                    // reverse.
                    byte[] uniPasos = new byte[] { 0x06, 0x03, 0x09, 0x0C };
                    byte[] biPasosA = new byte[] { 0x0A, 0x0C, 0x05, 0x03 };
                    byte[] biPasosB1 = new byte[] { 0x0C, 0x0F };
                    byte[] biPasosB2 = new byte[] { 0x06, 0x07 };
                    // The phase count is 4 for unipolar and Bipolar A and 2 for Bipolar B. mIndice
                    // always runs from 1 to numFases and indexes the tables as mIndice - 1.
                    byte numFases = 4;
                    if (rbBipolarB.Checked) numFases = 2;
                    // Each pin write sleeps 10 ms, so a step takes about 10 ms (20 ms in Bipolar
                    // B, which writes two bytes); ten steps take roughly 100 ms to 200 ms on the
                    // UI thread.
                    for (int c = 1; c <= Pasos; c++)
                    {
                        if (Sentido == movRetrocede)
                        {
                            // mIndice can also be left at 3 or 4 by a four-phase mode after
                            // switching to Bipolar B, so the upper check pulls it back. For
                            // example, going back from 3 gives 2, and going back from 1 gives 0,
                            // which wraps to numFases.
                            mIndice -= 1;
                            if (mIndice <= 0 || mIndice > numFases) mIndice = numFases;
                        }
                        else
                        {
                            // Going forward from the start value 0 gives phase 1. Going forward
                            // from numFases wraps to 1, so four forward steps from 4 give 1, 2, 3, 4.
                            mIndice += 1;
                            if (mIndice > numFases) mIndice = 1;
                        }

                        if (rbUnipolar.Checked) outUSBDirecto(uniPasos[mIndice - 1]);
                        else if (rbBipolarA.Checked) outUSBDirecto(biPasosA[mIndice - 1]);
                        else if (rbBipolarB.Checked)
                        {
                            // Bipolar B takes its phase byte from a different table per direction
                            // and follows it with a fixed second byte: 0x08 going back, 0x02 going
                            // forward.
                            if (Sentido == movRetrocede)
                            {
                                outUSBDirecto(biPasosB1[mIndice - 1]);
                                outUSBDirecto(0x08);
                            }
                            else
                            {
                                outUSBDirecto(biPasosB2[mIndice - 1]);
                                outUSBDirecto(0x02);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log("Error: " + ex);
                return NOTOK;
            }
            return OK;
        }

        /// <summary>
        /// Current phase, from 1 to numFases once a step has been made; 0 means no phase has been
        /// output yet. It is kept between clicks so the motor resumes from its last phase.
        /// </summary>
        int mIndice = 0;
        /// <summary>
        /// Writes one byte to the bit-bang pins and waits 10 ms, which sets the stepping rate;
        /// myFtdiDevice must already be open.
        /// </summary>
        private void outUSBDirecto(byte valor)
        {
            byte[] OutputBuffer;
            UInt32 BytesWritten = 0;

            OutputBuffer = new byte[] { valor };
            myFtdiDevice.Write(OutputBuffer, 1, ref BytesWritten);
            System.Threading.Thread.Sleep(10);
        }

        /// <summary>
        /// Runs a fixed sequence of moves and one-second pauses on the UI thread: 1 and 10 steps
        /// up, 10 and 1 down, then the same with the directions swapped.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            Log("Start automatic test...");

            Log("Move 1 step Up...");
            MoverMotor(1, movAvanza);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 10 step Up...");
            MoverMotor(10, movAvanza);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 10 step Down...");
            MoverMotor(10, movRetrocede);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 1 step Down...");
            MoverMotor(1, movRetrocede);
            Log("Wait 1 second...");
            PausaMS(1000);

            // The second half passes the swapped directions directly, matching what Up and Down
            // send when Counterclockwise is checked; the checkbox itself is neither changed nor
            // read.
            Log("Set Counterclockwise ON...");
            PausaMS(1000);

            Log("Move 1 step Up...");
            MoverMotor(1, movRetrocede);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 10 step Up...");
            MoverMotor(10, movRetrocede);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 10 step Down...");
            MoverMotor(10, movAvanza);
            Log("Wait 1 second...");
            PausaMS(1000);

            Log("Move 1 step Down...");
            MoverMotor(1, movAvanza);
            Log("Wait 1 second...");
            PausaMS(1000);
            Log("End automatic test...");

        }

        /// <summary>
        /// Pausa em mS...
        /// </summary>
        public void PausaMS(int ms)
        {
            // Waits at least ms milliseconds while pumping window messages, so the log keeps
            // updating; it can run up to about one 10 ms sleep past the limit. Zero or a negative
            // value returns at once.
            Stopwatch stp = new Stopwatch();
            stp.Start();

            while (stp.ElapsedMilliseconds < ms)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
                System.Windows.Forms.Application.DoEvents();
            }
            stp.Stop();
        }

        private void rbStackShot_CheckedChanged(object sender, EventArgs e)
        {
            // StackShot mode enables the controls without a list selection, because the step list
            // applies only to the bit-bang modes. The device itself opens on the first move.
            if (rbStackShot.Checked) {
                listaPasos.Enabled = false;
                btUp.Enabled = true;
                btDown.Enabled = true;
                btAntihorario.Enabled = true;
                btStart.Enabled = true;
                // Ten is the count each Up or Down click sends in StackShot mode.
                edNumPasos.Text = "10";
            }
        }

        private void rbUnipolar_CheckedChanged(object sender, EventArgs e)
        {
            if (rbUnipolar.Checked) {
                // The bit-bang modes move one phase per click.
                edNumPasos.Text = "1";
            }
        }

        private void rbBipolarA_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBipolarA.Checked)
            {
                edNumPasos.Text = "1";
            }
        }

        private void rbBipolarB_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBipolarB.Checked)
            {
                edNumPasos.Text = "1";
            }
        }
    }
}
