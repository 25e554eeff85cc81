/*
 * Shows a modal editor for eighteen servo motor parameters, nine per tab. On load it reads them
 * from the device into a MotorDBSERVO object, using the channel held in m_cmd, and copies each
 * value into a text box. OK parses every box back into that same object and writes it to the
 * device, closing with DialogResult.OK only if the write succeeds. Command must be set before the
 * form is first shown, because Load uses it. A shared ModifiedChanged handler keeps OK disabled
 * until the user edits a box.
 */
using System;
using System.Windows.Forms;
using NLog;
using NetworkModule;
using MotorDB.Properties;

namespace MotorDB
{
    public partial class FormSERVOMotorDB : Form
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Channel passed to both LoadFromDevice and SaveToDevice. It is assigned only through the
        /// write-only Command property, so it stays null if Command is never set before Load runs.
        /// </summary>
        ICommand m_cmd = null;
        public ICommand Command
        {
            set
            {
                m_cmd = value;
            }
        }
        /// <summary>
        /// Single instance shared by Load and OK: Load fills it from the device, and OK overwrites
        /// its fields from the boxes and then saves this same object.
        /// </summary>
        private MotorDBSERVO m_MotorDB = new MotorDBSERVO();

        public FormSERVOMotorDB()
        {
            InitializeComponent();

            // Every box on both tabs goes to the same handler, so any user edit enables OK; a box
            // added to the form needs its own line here to take part.
            textBoxParam1.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam2.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam3.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam4.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam5.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam6.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam7.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam8.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxParam9.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam1.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam2.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam3.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam4.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam5.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam6.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam7.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam8.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
            textBoxADVParam9.ModifiedChanged += new EventHandler(textBoxParam_ModifiedChanged);
        }

        private void FormSERVOMotorDB_Load(object sender, EventArgs e)
        {
            // Boxes are filled only when the read succeeds; on failure they keep their initial
            // text and the dialog is cancelled.
            if (m_MotorDB.LoadFromDevice(m_cmd) == DOWNLOAD_RESULT.SUCCESS)
            {
                textBoxParam1.Text = m_MotorDB.Param_RunCurrent.ToString();
                textBoxParam2.Text = m_MotorDB.Param_StopCurrent.ToString();
                textBoxParam3.Text = m_MotorDB.Param_EncRes.ToString();
                textBoxParam4.Text = m_MotorDB.Param_RefResolution.ToString();
                textBoxParam5.Text = m_MotorDB.Param_InputUnderVoltageAlarmLevel.ToString();
                textBoxParam6.Text = m_MotorDB.Param_InputOverVoltageAlarmLevel.ToString();
                textBoxParam7.Text = m_MotorDB.Param_MotorUnderVoltageAlarmLevel.ToString();
                textBoxParam8.Text = m_MotorDB.Param_MotorOverVoltageAlarmLevel.ToString();
                textBoxParam9.Text = m_MotorDB.Param_MotorVoltage.ToString();

                textBoxADVParam1.Text = m_MotorDB.Param_BoostCurrent.ToString();
                textBoxADVParam2.Text = m_MotorDB.Param_PosReturnInSVON.ToString();
                textBoxADVParam3.Text = m_MotorDB.Param_PosControlGain.ToString();
                textBoxADVParam4.Text = m_MotorDB.Param_BackEMF.ToString();
                textBoxADVParam5.Text = m_MotorDB.Param_InPosWindow.ToString();
                textBoxADVParam6.Text = m_MotorDB.Param_PosLoopSampling.ToString();
                textBoxADVParam7.Text = m_MotorDB.Param_TemperatureLimit.ToString();
                textBoxADVParam8.Text = m_MotorDB.Param_SemiClosed.ToString();
                textBoxADVParam9.Text = m_MotorDB.Param_BoostAccel.ToString();

            }
            else
            {
                MessageBox.Show(Resources.StringText_LoadDevice_Failed, Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Setting DialogResult on a modally shown form closes it, so a failed read ends
                // the dialog as cancelled right after the message.
                this.DialogResult = DialogResult.Cancel;
            }

            // This runs after the boxes are filled, so the loaded values alone leave OK disabled;
            // only a later change to a box's Modified state enables it again.
            buttonOK.Enabled = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Each field is parsed as the type it is stored in, so the text must be a whole number
            // in that type's range: 70000 fails ushort.Parse with OverflowException, and letters
            // fail with FormatException. Either shows the invalid-value box and keeps the form
            // open with the user's edits, and nothing is sent to the drive. textBoxParam1,
            // textBoxParam2 and textBoxADVParam1 are read-only, so they send back the loaded
            // values unchanged.
            try
            {
                m_MotorDB.Param_RunCurrent = ushort.Parse(textBoxParam1.Text);
                m_MotorDB.Param_StopCurrent = ushort.Parse(textBoxParam2.Text);
                m_MotorDB.Param_EncRes = int.Parse(textBoxParam3.Text);
                m_MotorDB.Param_RefResolution = int.Parse(textBoxParam4.Text);
                m_MotorDB.Param_InputUnderVoltageAlarmLevel = ushort.Parse(textBoxParam5.Text);
                m_MotorDB.Param_InputOverVoltageAlarmLevel = ushort.Parse(textBoxParam6.Text);
                m_MotorDB.Param_MotorUnderVoltageAlarmLevel = ushort.Parse(textBoxParam7.Text);
                m_MotorDB.Param_MotorOverVoltageAlarmLevel = ushort.Parse(textBoxParam8.Text);
                m_MotorDB.Param_MotorVoltage = ushort.Parse(textBoxParam9.Text);

                m_MotorDB.Param_BoostCurrent = ushort.Parse(textBoxADVParam1.Text);
                m_MotorDB.Param_PosReturnInSVON = ushort.Parse(textBoxADVParam2.Text);
                m_MotorDB.Param_PosControlGain = ushort.Parse(textBoxADVParam3.Text);
                m_MotorDB.Param_BackEMF = int.Parse(textBoxADVParam4.Text);
                m_MotorDB.Param_InPosWindow = ushort.Parse(textBoxADVParam5.Text);
                m_MotorDB.Param_PosLoopSampling = ushort.Parse(textBoxADVParam6.Text);
                m_MotorDB.Param_TemperatureLimit = int.Parse(textBoxADVParam7.Text);
                m_MotorDB.Param_SemiClosed = ushort.Parse(textBoxADVParam8.Text);
                m_MotorDB.Param_BoostAccel = int.Parse(textBoxADVParam9.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                MessageBox.Show(Resources.StringText_InvalidValue, Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (m_MotorDB.SaveToDevice(m_cmd) == DOWNLOAD_RESULT.SUCCESS)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                // After a failed write the form stays open with the user's edits intact, so OK can
                // be pressed again.
                MessageBox.Show(Resources.StringText_SaveDevice_Failed, Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void textBoxParam_ModifiedChanged(object sender, EventArgs e)
        {
            // ModifiedChanged fires whenever Modified flips in either direction, and this handler
            // enables OK without checking which, so it never disables OK again.
            buttonOK.Enabled = true;
        }
    }
}
