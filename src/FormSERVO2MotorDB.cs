/*
 * Dialog that reads a drive's mechanical type, pitch size and encoder resolution into a
 * MotorDBSERVO2 on Load, lets the user edit them and writes all three back on OK. Command must be
 * set before the dialog is shown, because Load reads through it. Every edit control shares one
 * change handler that enables OK, and Load disables OK again after filling the controls, since
 * filling them fires those same handlers.
 */
using System;
using System.Windows.Forms;

using NetworkModule;
using NLog;

namespace MotorDB
{
    public partial class FormSERVO2MotorDB : Form
    {
        #region Private Fields

        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Channel to the drive, used for both the read in Load and the write in OK; null until
        /// Command is set.
        /// </summary>
        private ICommand m_cmd = null;

        #endregion

        #region Public Properties

        public ICommand Command { set { m_cmd = value; } }

        #endregion
        

        #region Private Fields

        /// <summary>
        /// Holds the values between Load and OK; OK writes all three fields, not just the edited
        /// ones.
        /// </summary>
        private MotorDBSERVO2 m_MotorDB = new MotorDBSERVO2();    

        #endregion

        #region Constructors

        public FormSERVO2MotorDB()
        {
            InitializeComponent();

            // Radio toggles and text edits all route to the same handler, so any change enables
            // OK.
            this.radioButtonMechType0.CheckedChanged += Param_ModifiedChanged;
            this.radioButtonMechType1.CheckedChanged += Param_ModifiedChanged;
            this.radioButtonMechType2.CheckedChanged += Param_ModifiedChanged;
            this.textBoxPitchSize.TextChanged += Param_ModifiedChanged;
            this.textBoxEncRes.TextChanged += Param_ModifiedChanged;
        }

        #endregion

        #region Event Handlers

        private void FormSERVO2MotorDB_Load(object sender, EventArgs e)
        {
            if (m_MotorDB.LoadFromDevice(m_cmd) == DOWNLOAD_RESULT.SUCCESS)
            {
                // All three are cleared first, so a stored type outside 0 to 2 leaves none
                // selected.
                this.radioButtonMechType0.Checked = false;
                this.radioButtonMechType1.Checked = false;
                this.radioButtonMechType2.Checked = false;

                switch (m_MotorDB.Param_MechType)
                {
                    case 0:
                        this.radioButtonMechType0.Checked = true;
                        break;

                    case 1:
                        this.radioButtonMechType1.Checked = true;
                        break;

                    case 2:
                        this.radioButtonMechType2.Checked = true;
                        break;
                }
                this.textBoxPitchSize.Text = m_MotorDB.Param_PitchSize.ToString();
                this.textBoxEncRes.Text = m_MotorDB.Param_EncoderResolution.ToString();
            }
            else
            {
                MessageBox.Show(Properties.Resources.StringText_LoadDevice_Failed, Properties.Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult on a modal dialog closes it, so a failed read ends the
                // dialog as Cancel.
                this.DialogResult = DialogResult.Cancel;
            }

            // Runs after the fields are filled, because filling them raised Param_ModifiedChanged;
            // OK is then enabled only by user edits.
            this.buttonOK.Enabled = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            int iMachType = 0;
            int iPitchSize = 0;
            int iEncRes = 0;
           
            // With no radio button checked the type stays 0.
            if (radioButtonMechType0.Checked == true)
                iMachType = 0;
            else if (radioButtonMechType1.Checked == true)
                iMachType = 1;
            else if (radioButtonMechType2.Checked == true)
                iMachType = 2;
            
            m_MotorDB.Param_MechType = iMachType;

            // Text that is not a whole number in int's range, e.g. "12a", shows the invalid-value
            // box and keeps the dialog open without writing.
            if (!int.TryParse(textBoxPitchSize.Text, out iPitchSize) || !int.TryParse(textBoxEncRes.Text, out iEncRes))
            {
                MessageBox.Show(Properties.Resources.StringText_InvalidValue, Properties.Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_MotorDB.Param_PitchSize = iPitchSize;
            m_MotorDB.Param_EncoderResolution = iEncRes;

            // On failure the dialog stays open with the edited values so the save can be tried
            // again.
            if (m_MotorDB.SaveToDevice(m_cmd) == DOWNLOAD_RESULT.SUCCESS)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(Properties.Resources.StringText_SaveDevice_Failed, Properties.Resources.StringText_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void Param_ModifiedChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = true;
        }

        #endregion
    }
}
