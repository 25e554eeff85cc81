/*
 * Shows a connected drive's motor parameters as read-only rows, with one group box per category,
 * and closes itself when the drive is gone. Setting Device rebuilds the rows from the drive's
 * parameter categories and then reads their values. Each row carries its parameter item in Tag,
 * and _motorParameterControls keeps every row so UpdateViewData can refill them on load, on
 * refresh or after a device change. Values are read only for POS drives; every other drive keeps
 * the "----" placeholder with a not-supported tooltip. Display text is looked up in the resources
 * from each TextAttribute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NetworkModule;
using Fastech.Shared.Models;
using Fastech.Shared.Controls;
using Fastech.Shared.Extensions;

namespace MotorDB
{
    public partial class FormMotorParameter : Form
    {
        #region Private Fields

        /// <summary>
        /// Drive whose parameters are shown; null shows the not-found message in place of rows.
        /// </summary>
        private IDevice m_TargetDevice = null;

        /// <summary>
        /// Every value row built by CreateCategoryGroupBox, flattened across all categories;
        /// cleared and refilled whenever the middle panel is rebuilt, so UpdateViewData only writes
        /// to rows of the current device.
        /// </summary>
        private List<LabelTextControl> _motorParameterControls = new List<LabelTextControl>();

        #endregion

        #region Constructor

        public FormMotorParameter()
        {
            InitializeComponent();
            // Builds the empty view (no device yet) so the form has content before Device is
            // assigned.
            InitializeViewControls();
        }

        #endregion

        #region Public Methods

        public IDevice Device
        {
            get
            {
                return m_TargetDevice;
            }
            set
            {
                // Rebuilds only on a real change; assigning the same device again keeps the
                // current rows and values without reading the drive.
                if (m_TargetDevice != value)
                {
                    m_TargetDevice = value;
                    InitializeViewControls();
                    // Rows must exist before reading, because UpdateViewData fills only the
                    // controls just created by InitializeViewControls.
                    UpdateViewData();
                }
            }
        }

        /// <summary>
        /// Closes the form when there is no device or it has disconnected; a still-connected device
        /// leaves it open.
        /// </summary>
        public void UpdateDeviceList()
        {
            if (m_TargetDevice != null)
            {
                if (m_TargetDevice.IsConnected == false)
                {
                    Close();
                    return;
                }
            }
            else
            {
                Close();
            }
        }

        #endregion

        #region Helpers Functions

        private string GetString(TextAttribute attr)
        {
            return Properties.Resources.ResourceManager.GetString(attr);
        }

        private string GetValueString(IMotorParameterItem item)
        {            
            // Option text for the current value wins when the resources have one; otherwise the
            // raw value and unit are formatted, e.g. 3000 with unit text U gives "3000 U".
            string strValue = GetString(item.GetValueOption());
            if (string.IsNullOrEmpty(strValue))
            {
                strValue = GetValueString(item.ValueAsObject, item.Unit);
            }
            return strValue;
        }

        /// <summary>
        /// Returns "value unit"; a null value gives an empty value part and a null unit, or one with
        /// no text to show, leaves the value alone, e.g. "----" plus a unit gives "---- " followed
        /// by the unit's resource text.
        /// </summary>
        private string GetValueString(object valueObject, TextAttribute unitAttr)
        {            
            string valueStr = string.Empty;            

            if (valueObject != null)
            {
                valueStr = valueObject.ToString();
            }

            if (unitAttr != null)
            {
                string unitValue = GetString(unitAttr);

                if (string.IsNullOrEmpty(unitValue) == false)
                {
                    valueStr = valueStr + " " + unitValue;
                }
            }
            return valueStr;
        }

        /// <summary>
        /// Nests GroupBox, padded Panel and a single-column TableLayoutPanel that grows with its
        /// rows, adding one 400-wide read-only LabelTextControl per item. Each row starts at the
        /// "----" placeholder, keeps its item in Tag for UpdateViewData and is registered in
        /// _motorParameterControls.
        /// </summary>
        private GroupBox CreateCategoryGroupBox(MotorParameterCategory category)
        {
            GroupBox groupBox = new GroupBox()
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(5),
                Text = GetString(category.Name)
            };

            var panel = new Panel
            {
                AutoSize = true,
                Dock = DockStyle.Fill,
                Padding = new Padding(10),
            };

            groupBox.Controls.Add(panel);

            var tablePanel = new TableLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                ColumnCount = 1,
                RowCount = 0,
                Dock = DockStyle.None,
            };
            panel.Controls.Add(tablePanel);

            foreach (IMotorParameterItem item in category.Items)
            {
                LabelTextControl labelTextControl = new LabelTextControl()
                {
                    Width = 400,
                    Icon = Properties.Resources.IconSetQuarters5_16x16,
                    IconSize = 8,
                    Title = GetString(item.Name),                    
                    Content = GetValueString("----", item.Unit),
                    ContentTextAlign = HorizontalAlignment.Right,
                    ContentReadOnly = true,
                    ToolTipText = string.Empty,
                    Tag = item,
                };

                tablePanel.Controls.Add(labelTextControl);
                _motorParameterControls.Add(labelTextControl);
            }

            return groupBox;
        }

        private void InitializeViewControls()
        {
            // Refresh is enabled only for non-virtual devices; with no device the button keeps its
            // previous state.
            if (m_TargetDevice != null)
            {
                this.refreshButton.Enabled = !m_TargetDevice.IsVirtual;
            }

            InitializeTopPanelControls();
            InitializeMiddlePanelControls();
        }

        private void InitializeTopPanelControls()
        {
            // Suspending layout and resuming it in finally avoids a layout pass per added control
            // and makes sure layout resumes even when building fails.
            this.topPanel.SuspendLayout();
            try
            {
                // The old label is disposed, not only removed, so its handle is released.
                for (int i = this.topPanel.Controls.Count - 1; i >= 0; i--)
                {
                    this.topPanel.Controls[i].Dispose();
                }
                this.topPanel.Controls.Clear();

                Label label = new Label
                {
                    AutoSize = true,
                    Text = m_TargetDevice?.TargetIDString ?? Properties.Resources.StringText_NotSelected,
                    TextAlign = ContentAlignment.MiddleRight,
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right,
                    Font = new Font("HYHeadLine-Medium", 14.25F, FontStyle.Bold),
                };
                this.topPanel.Controls.Add(label);

                // Position is computed after the label is added, from its current size: a panel
                // 600 wide and a label 150 wide give X = 440, and Y centres it vertically.
                label.Location = new Point(this.topPanel.ClientSize.Width - label.Width - 10, (this.topPanel.ClientSize.Height - label.Height) / 2);
            }
            catch (Exception)
            {
            }
            finally
            {
                this.topPanel.ResumeLayout(false);
                this.topPanel.PerformLayout();
            }
        }

        private void InitializeMiddlePanelControls()
        {
            this.middlePanel.SuspendLayout();
            try
            {
                // Stays null on success; any path that sets it adds a message label instead of
                // parameter rows.
                string errorText = null;

                // The old panels, group boxes and rows are disposed, not only removed, so their
                // handles are released.
                for (int i = this.middlePanel.Controls.Count - 1; i >= 0; i--)
                {
                    this.middlePanel.Controls[i].Dispose();
                }
                this.middlePanel.Controls.Clear();

                // Old rows are dropped together with the old controls so stale Tags are never read
                // again.
                _motorParameterControls.Clear();

                if (m_TargetDevice != null)
                {
                    var panel = new FlowLayoutPanel
                    {
                        Dock = DockStyle.Fill,
                        FlowDirection = FlowDirection.TopDown,                        
                        WrapContents = false,
                        AutoScroll = true,
                        Padding = new Padding(10),
                    };

                    // Only Motion devices have parameter categories; any other device type, like a
                    // null device, gets the not-found message.
                    Motion motion = m_TargetDevice as Motion;
                    if (motion != null)
                    {
                        var categories = motion.MotorParameterCategories;
                        // Null categories add no group boxes but show no message either.
                        if (categories != null)
                        {                            
                            foreach (var category in categories)
                            {
                                GroupBox groupBox = CreateCategoryGroupBox(category);
                                if (groupBox != null)
                                {                     
                                    panel.Controls.Add(groupBox);
                                }
                            }

                            // 스크롤바와 Control이 겹쳐서 보이는 문제로 Spacer를 생성
                            panel.Controls.Add(new Panel() { Width = 1, Height = 10, });

                            this.middlePanel.Controls.Add(panel);                            
                        }

                        this.middlePanel.Controls.Add(panel);                        
                    }
                    else
                    {
                        errorText = Properties.Resources.StringText_MotorParameterNotFound;
                    }
                }
                else
                {
                    errorText = Properties.Resources.StringText_MotorParameterNotFound;
                }

                if (string.IsNullOrEmpty(errorText) == false)
                {
                    Label errorLabel = new Label
                    {
                        AutoSize = true,
                        Text = errorText,
                        TextAlign = ContentAlignment.MiddleCenter,
                        Font = new Font("HYHeadLine-Medium", 12F, FontStyle.Regular),
                    };
                    this.middlePanel.Controls.Add(errorLabel);
                    errorLabel.Location = new Point(20, 20);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                this.middlePanel.ResumeLayout(false);
                this.middlePanel.PerformLayout();
            }
        }

        /// <summary>
        /// Reads each row's parameter from the drive by its address and formats it. Only a POS
        /// drive gets a reader, so every other case, including a null device, leaves each row at
        /// "----" with the not-supported tooltip.
        /// </summary>
        private void UpdateViewData()
        {
            if (_motorParameterControls != null && _motorParameterControls.Count > 0)
            {
                IMotorDB motorParamDB = null;
                var motion = m_TargetDevice as Motion;
                if (motion != null)
                {                    
                    if (motion.IsPOSDrive)
                    {
                        motorParamDB = new MotorDBPOS();
                    }
                    else
                    {
                        motorParamDB = null;
                    }
                }

                foreach (var control in _motorParameterControls)
                {
                    IMotorParameterItem parameterItem = control.Tag as IMotorParameterItem;
                    if (parameterItem != null)
                    {
                        int value;
                        // A failed read leaves the item's stored value unchanged and shows the
                        // placeholder.
                        if (motorParamDB != null && motorParamDB.TryGetParameter(out value, (ushort)parameterItem.Address, m_TargetDevice.Command, false))
                        {
                            // The raw value goes into the item first, so GetValueString and
                            // ValueAsObject reflect what was just read.
                            parameterItem.SetRawValue(value);

                            control.Content = GetValueString(parameterItem);
                            // Tooltip shows the bare value without option text or unit.
                            control.ToolTipText = parameterItem.ValueAsObject.ToString();
                        }
                        else
                        {
                            control.Content = GetValueString("----", parameterItem.Unit);
                            control.ToolTipText = Properties.Resources.StringText_MotorParameterNotSupport;
                        }
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        private void FormMotorParameter_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void FormMotorParameter_Load(object sender, EventArgs e)
        {
            UpdateViewData();
        }

        private void ucTarget1_TargetLost(object sender, DeviceEventArgs e)
        {
            // Clearing the field first means the form holds no reference to the lost drive while
            // closing.
            m_TargetDevice = null;
            this.Close();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void refreshButton_Click(object sender, EventArgs e)
        {
            // Re-reads values into the existing rows without rebuilding them.
            UpdateViewData();
        }

        #endregion       
    }
}
