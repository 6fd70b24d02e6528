/*
 * Builds seven-byte device control frames from three groups of inputs on this page and shows each
 * frame as hex text. The groups are meeting settings, camera moves and microphone open/close. On
 * load it fills the lists, sets up validated two-way bindings to a CurrentMeetSet and a
 * CurrentCameraSet, and allocates the frame buffer, in that order. After that, the selection,
 * focus, text and radio-button handlers retarget validation ranges, pull stale values back into
 * range and call one of three refresh methods. Each refresh method either fills bytes 1 to 5 of
 * the one shared ArrayProtocol buffer or shows a message, always in the same output text block, so
 * the text reflects whichever group refreshed last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using CustomControlLibrary;
using System.Printing;

using CommonModule;
using GlobalDefinition;

namespace Pages
{
    /// <summary>
    /// Page6.xaml 的互動邏輯
    /// </summary>
    public partial class Page6 : PageBase
    {
        /// <summary>
        /// Binding sources for the camera and meeting text boxes. They are created in
        /// _dataBindingInit, so any handler that reads them depends on the Loaded handler having
        /// run.
        /// </summary>
        CurrentCameraSet currentCameraSet;
        CurrentMeetSet currentMeetSet;
        /// <summary>
        /// Each rule is kept in a field so that selection handlers can later change its MinValue
        /// and MaxValue without rebuilding the binding that holds it.
        /// </summary>
        ValueValidationRule SetParameterValidationRule;
        ValueValidationRule UnitOpenIndexValidationRule;
        ValueValidationRule AddressValidationRule;
        ValueValidationRule PresetValidationRule;
        ValueValidationRule RateValidationRule;
        ValueValidationRule UnitValidationRule;
        /// <summary>
        /// Shared frame buffer. Bytes 1 to 5 are rewritten by refreshCameraCode, refreshMeetSetCode
        /// or refreshMicControlCode just before each createProtocol call.
        /// </summary>
        byte[] ArrayProtocol;

        public Page6()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Fills the three list boxes. The fourth and fifth MeetSet arguments are the inclusive
		/// range for the parameter; listBoxMeetSet_SelectionChanged copies that range into the
		/// parameter rule.
		/// </summary>
		private void _dataPrepare()
        {
            MeetSet[] meetsetArr = new MeetSet[]
            {
                new MeetSet ("Meet Mode",   Protocol.USB_PTC_SET_MEET_MODE, 0,    2,  ""),
                new MeetSet ("Track Mode",  Protocol.USB_PTC_SET_CAMERA_MODE, 0,    1,  ""),
                new MeetSet ("Speak QTY",   Protocol.USB_PTC_SET_SPEAK_NUMBER, 1,    3,  ""),
                new MeetSet ("Time Off",    Protocol.USB_PTC_SET_SPEAK_TIME, 0,    999,""),
                new MeetSet ("Volume",      Protocol.USB_PTC_SET_VOLUME, 0,    24, ""),
                new MeetSet ("Capacity",    Protocol.USB_PTC_SET_CAPACITY, 1,    127,""),
            };
            // The constructor receives an empty summary and these assignments fill it in. Each
            // text restates its row's Min and Max, and the two mode rows list their allowed values
            // instead.
            meetsetArr[0].Summary = "Available :\n0 = FIFO\n1 = LIFO\n2 = Limited";
            meetsetArr[1].Summary = "Available :\n0 = Auto\n1 = Discussion";
            meetsetArr[2].Summary = "Range :\n1 ~ 3";
            meetsetArr[3].Summary = "Range :\n0 ~ 999\n0 = Unlimited";
            meetsetArr[4].Summary = "Range :\n0 ~ 24";
            meetsetArr[5].Summary = "Range :\n1 ~ 127";
            listBoxMeetSet.ItemsSource = meetsetArr;

            // Camera types come from CameraTrack.CameraSetArray. Each entry's address, preset, pan
            // and zoom limits drive the camera validation ranges and tips.
            listBoxCameraType.ItemsSource = CameraTrack.CameraSetArray;

            // Each operation carries the protocol code that refreshCameraCode branches on and
            // writes into byte 1.
            CameraOperate[] cameraOperateArr = new CameraOperate[]
            {
                new CameraOperate("Rotate",Protocol.USB_PTC_CAMERA_MOVE_TURN),
                new CameraOperate("Zoom",Protocol.USB_PTC_CAMERA_MOVE_ZOOM),
                new CameraOperate("Save",Protocol.USB_PTC_CAMERA_MOVE_SAVE),
                new CameraOperate("Call",Protocol.USB_PTC_CAMERA_MOVE_CALL),
                null,
            };
            // Rotate directions use the single-bit codes 0x01, 0x02, 0x04 and 0x08, with 0x00 for
            // Stop. refreshCameraCode copies the chosen code into byte 4 and treats 0 as the stop
            // case.
            cameraOperateArr[0].listDirection = new List<CameraDirection>();
            cameraOperateArr[0].listDirection.Add(new CameraDirection("Left", 0x01));
            cameraOperateArr[0].listDirection.Add(new CameraDirection("Right", 0x02));
            cameraOperateArr[0].listDirection.Add(new CameraDirection("Up", 0x04));
            cameraOperateArr[0].listDirection.Add(new CameraDirection("Down", 0x08));
            cameraOperateArr[0].listDirection.Add(new CameraDirection("Stop", 0x00));
            // Zoom directions 0x10 and 0x20 use bits separate from the rotate codes. Save and Call
            // get no direction list here.
            cameraOperateArr[1].listDirection = new List<CameraDirection>();
            cameraOperateArr[1].listDirection.Add(new CameraDirection("Zoom In", 0x10));
            cameraOperateArr[1].listDirection.Add(new CameraDirection("Zoom Out", 0x20));
            cameraOperateArr[1].listDirection.Add(new CameraDirection("Stop", 0x00));
            listBoxCameraOperate.ItemsSource = cameraOperateArr;
        }

        /// <summary>
        /// Creates the two binding sources and binds six text boxes to their properties, each
        /// through its own ValueValidationRule. The Address, Preset, Rate and parameter ranges set
        /// here last only until a selection handler replaces them. The UnitOpenIndex range of 1 to
        /// 127 and the Unit range of 0 to 127 are not changed elsewhere on this page.
        /// </summary>
        void _dataBindingInit()
        {
            currentMeetSet = new CurrentMeetSet();
            currentCameraSet = new CurrentCameraSet();

            // TextBoxSetParameter
            Binding binding01 = new Binding("SetParameter");
            SetParameterValidationRule = new ValueValidationRule();
            SetParameterValidationRule.MinValue = 0;
            SetParameterValidationRule.MaxValue = 20;
            binding01.Source = currentMeetSet;
            // ValidatesOnDataErrors also reports IDataErrorInfo errors from the source, if it
            // raises any, alongside the range rule. Either kind makes Validation.GetHasError true
            // for the text box, which the refresh methods check before writing a frame.
            binding01.ValidatesOnDataErrors = true;
            binding01.ValidationRules.Add(SetParameterValidationRule);
            // The PropertyChanged trigger validates and pushes the value on every keystroke,
            // instead of waiting for the TextBox default of losing focus.
            binding01.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxSetParameter.SetBinding(TextBox.TextProperty, binding01);

            // TextBoxUnitOpen
            Binding binding02 = new Binding("UnitOpenIndex");
            UnitOpenIndexValidationRule = new ValueValidationRule();
            UnitOpenIndexValidationRule.MinValue = 1;
            UnitOpenIndexValidationRule.MaxValue = 127;
            binding02.Source = currentMeetSet;
            binding02.ValidatesOnDataErrors = true;
            binding02.ValidationRules.Add(UnitOpenIndexValidationRule);
            binding02.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxUnitOpen.SetBinding(TextBox.TextProperty, binding02);

            //TextBoxAddress
            Binding binding03 = new Binding("Address");
            AddressValidationRule = new ValueValidationRule();
            AddressValidationRule.MinValue = 0;
            AddressValidationRule.MaxValue = 20;
            binding03.Source = currentCameraSet;
            binding03.ValidatesOnDataErrors = true;
            binding03.ValidationRules.Add(AddressValidationRule);
            binding03.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxAddress.SetBinding(TextBox.TextProperty, binding03);

            //TextBoxPreset
            Binding binding04 = new Binding("Preset");
            PresetValidationRule = new ValueValidationRule();
            PresetValidationRule.MinValue = 0;
            PresetValidationRule.MaxValue = 20;
            binding04.Source = currentCameraSet;
            binding04.ValidatesOnDataErrors = true;
            binding04.ValidationRules.Add(PresetValidationRule);
            binding04.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxPreset.SetBinding(TextBox.TextProperty, binding04);

            //TextBoxRate
            Binding binding05 = new Binding("TurnRate");
            RateValidationRule = new ValueValidationRule();
            RateValidationRule.MinValue = 0;
            RateValidationRule.MaxValue = 20;
            binding05.Source = currentCameraSet;
            binding05.ValidatesOnDataErrors = true;
            binding05.ValidationRules.Add(RateValidationRule);
            binding05.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxRate.SetBinding(TextBox.TextProperty, binding05);
        
            //TextBoxUnit
            Binding binding06 = new Binding("Unit");
            UnitValidationRule = new ValueValidationRule();
            UnitValidationRule.MinValue = 0;
            UnitValidationRule.MaxValue = 127;
            binding06.Source = currentCameraSet;
            binding06.ValidatesOnDataErrors = true;
            binding06.ValidationRules.Add(UnitValidationRule);
            binding06.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBoxUnit.SetBinding(TextBox.TextProperty, binding06);
        }

        /// <summary>
        /// Sets starting values and allocates the frame buffer. It must run after _dataBindingInit
        /// because it writes to the binding sources created there.
        /// </summary>
        void _dataInit()
        {
            // Camera setting
            currentCameraSet.Unit = 0;
            // The tips text matches the 0 to 127 range that _dataBindingInit gives
            // UnitValidationRule.
            textBlockUnitTips.Text = string.Format("({0}~{1})",0, 127);
            // The framing bytes are set once here and are never written again, so createProtocol
            // always shows FA at the start and F5 at the end.
            ArrayProtocol = new byte[7];
            ArrayProtocol[0] = 0xfa;
            ArrayProtocol[6] = 0xF5;

            // Mic setting
            currentMeetSet.UnitOpenIndex = 1;

            textBlockCreateCode.Text = "Generate Control Code.";
        }

        /// <summary>
        /// The order matters. The bindings need the sources created in _dataBindingInit, and
        /// _dataInit writes to those sources and creates ArrayProtocol, which every refresh method
        /// indexes.
        /// </summary>
        private void PageBase_Loaded(object sender, RoutedEventArgs e)
        {
            _dataPrepare();
            _dataBindingInit();
            _dataInit();
        }

        /// <summary>
        /// Rejects a typed chunk if it contains any character other than a digit, '.' or '-'.
        /// Typing "a" sets Handled and the text is dropped, while "7" or "-" pass through to the
        /// binding and its range rule.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9.-]+"); //regular expression
            bool bHandled = regex.IsMatch(e.Text);
            e.Handled = bHandled; //mark as handled
        }

        /// <summary>
        /// For Rotate, points the Rate rule and its tips at the selected camera's pan range; for
        /// Zoom, at its zoom range. Save and Call send no rate, so they get a 0 to 0 range and
        /// empty tips. With no operation selected, the range is zeroed but the tips text stays as
        /// it was. With no camera selected and Rotate or Zoom chosen, nothing changes.
        /// </summary>
        void _refreshCameraOperate(CameraSet cameraSet, CameraOperate cameraOperate)
        {
            if (cameraOperate != null)
            {
                if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_TURN)
                {
                    if (cameraSet != null)
                    {
                        RateValidationRule.MinValue = cameraSet.MinPanRate;
                        RateValidationRule.MaxValue = cameraSet.MaxPanRate;
                        textBlockRateTips.Text = string.Format("({0}~{1})", cameraSet.MinPanRate, cameraSet.MaxPanRate);
                    }
                }
                else if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_ZOOM)
                {
                    if (cameraSet != null)
                    {
                        RateValidationRule.MinValue = cameraSet.MinZoomRate;
                        RateValidationRule.MaxValue = cameraSet.MaxZoomRate;
                        textBlockRateTips.Text = string.Format("({0}~{1})", cameraSet.MinZoomRate, cameraSet.MaxZoomRate);
                    }
                }
                else
                {
                    RateValidationRule.MinValue = 0;
                    RateValidationRule.MaxValue = 0;
                    textBlockRateTips.Text = "";
                }
            }
            else
            {
                RateValidationRule.MinValue = 0;
                RateValidationRule.MaxValue = 0;
            }
        }

        /// <summary>
        /// Brings the camera values into the selected camera's limits after a camera or operation
        /// change. An out-of-range Address or Preset is reset to the minimum rather than moved to
        /// the nearer end: with limits 1 to 16, an Address of 25 becomes 1. For Rotate or Zoom, the
        /// rate is set to the camera's maximum pan or zoom rate, replacing whatever was typed.
        /// </summary>
        void _refreshCameraCurrentSet(CameraSet cameraSet, CameraOperate cameraOperate)
        {
            // Clear old value if too samll / big.
            if (cameraSet == null)
            {
                // With no camera there are no limits to check against, so all three values fall
                // back to 0.
                currentCameraSet.Address = 0;
                currentCameraSet.Preset = 0;
                currentCameraSet.TurnRate = 0;
            }
            else
            {
                if (currentCameraSet.Address < cameraSet.MinAddress || currentCameraSet.Address > cameraSet.MaxAddress)
                {
                    currentCameraSet.Address = cameraSet.MinAddress;
                }
                if (currentCameraSet.Preset < cameraSet.MinPreset || currentCameraSet.Preset > cameraSet.MaxPreset)
                {
                    currentCameraSet.Preset = cameraSet.MinPreset;
                }

                if (cameraOperate != null)
                {
                    if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_TURN)
                    {
                        currentCameraSet.TurnRate = cameraSet.MaxPanRate;
                    }
                    else if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_ZOOM)
                    {
                        currentCameraSet.TurnRate = cameraSet.MaxZoomRate;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the parameter rule to the chosen setting's range and pulls the current value to
        /// the nearer end if it falls outside. For example, switching from Time Off at 500 to
        /// Volume (0 to 24) leaves 24. The code is refreshed even with no selection, which shows
        /// the selection prompt.
        /// </summary>
        private void listBoxMeetSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MeetSet meetSet = listBoxMeetSet.SelectedItem as MeetSet;
            if (meetSet != null)
            {
                SetParameterValidationRule.MinValue = meetSet.Min;
                SetParameterValidationRule.MaxValue = meetSet.Max;

                if (currentMeetSet.SetParameter > meetSet.Max)
                {
                    currentMeetSet.SetParameter = meetSet.Max;
                }
                else if (currentMeetSet.SetParameter < meetSet.Min)
                {
                    currentMeetSet.SetParameter = meetSet.Min;
                }
            }
            refreshMeetSetCode();
        }

        /// <summary>
        /// Records the chosen camera's Index, which later goes into byte 2 of Rotate, Zoom and Save
        /// frames, then retargets the Address, Preset and Rate ranges and tips. Clearing the
        /// selection zeroes all three ranges and empties their tips but keeps the previous
        /// CameraIndex. In both cases the values are brought back into range and the code is
        /// regenerated.
        /// </summary>
        private void listBoxCameraType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CameraSet cameraSet = listBoxCameraType.SelectedItem as CameraSet;
            if (cameraSet != null)
            {
                currentCameraSet.CameraIndex = cameraSet.Index;
            }

            // The operation is read here because the Rate range depends on both the camera and the
            // operation.
            CameraOperate cameraOperate = listBoxCameraOperate.SelectedItem as CameraOperate;
            if (cameraSet != null)
            {
                AddressValidationRule.MinValue = cameraSet.MinAddress;
                AddressValidationRule.MaxValue = cameraSet.MaxAddress;
                textBlockAddressTips.Text = string.Format("({0}~{1})", cameraSet.MinAddress, cameraSet.MaxAddress);

                PresetValidationRule.MinValue = cameraSet.MinPreset;
                PresetValidationRule.MaxValue = cameraSet.MaxPreset;

                _refreshCameraOperate(cameraSet, cameraOperate);

                // Camera types with Index 0 or 4 disable the preset box and show "(None)", though
                // the preset range above is still applied.
                if (cameraSet.Index == 0 || cameraSet.Index == 4)
                {
                    textBoxPreset.IsEnabled = false;
                    textBlockPresetTips.Text = string.Format("(None)");
                }
                else
                {
                    textBlockPresetTips.Text = string.Format("({0}~{1})", cameraSet.MinPreset, cameraSet.MaxPreset);
                    textBoxPreset.IsEnabled = true;
                }
            }
            else
            {
                AddressValidationRule.MinValue = 0;
                AddressValidationRule.MaxValue = 0;
                textBlockAddressTips.Text = "";

                PresetValidationRule.MinValue = 0;
                PresetValidationRule.MaxValue = 0;
                textBlockPresetTips.Text = "";

                RateValidationRule.MinValue = 0;
                RateValidationRule.MaxValue = 0;
                textBlockRateTips.Text = "";
            }

            _refreshCameraCurrentSet(cameraSet, cameraOperate);
            refreshCameraCode();
        }

        /// <summary>
        /// Changing the operation switches the Rate range between pan and zoom limits and resets
        /// the rate to the new maximum before regenerating the camera code.
        /// </summary>
        private void listBoxCameraOperate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CameraSet cameraSet = listBoxCameraType.SelectedItem as CameraSet;
            CameraOperate cameraOperate = listBoxCameraOperate.SelectedItem as CameraOperate;
            _refreshCameraOperate(cameraSet, cameraOperate);
            _refreshCameraCurrentSet(cameraSet, cameraOperate);
            refreshCameraCode();
        }

        /// <summary>
        /// Only the generated code depends on the direction, so no range needs changing.
        /// </summary>
        private void listBoxCameraDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            refreshCameraCode();
        }

        /// <summary>
        /// Either radio button regenerates the microphone code.
        /// </summary>
        private void RadioButton_Click(object sender, RoutedEventArgs e)
        {
            refreshMicControlCode();
        }

        /// <summary>
        /// Checks the binding validation state of the requested camera text boxes in a fixed order
        /// (Address, Rate, Preset, Unit) and returns true if any has an error. The first failing
        /// box starts the message, later ones are appended with commas, and a period ends it. If
        /// Rate and Unit fail, the message is: Failed setup for "Rate","Unit". With no errors, s is
        /// empty.
        /// </summary>
        bool getCameraConfigHasError(bool isToCheckAddress, bool isToCheckRate, bool isToCheckPreset, bool isToCheckUnit, out string s)
        {
            bool hasError = false; string errorString = "";
            if (isToCheckAddress && System.Windows.Controls.Validation.GetHasError(textBoxAddress))
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Failed setup for \"Address\"";
                }
                else
                {
                    errorString += ",\"Address\"";
                }
            }
            if (isToCheckRate && System.Windows.Controls.Validation.GetHasError(textBoxRate))
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Failed setup for \"Rate\"";
                }
                else
                {
                    errorString += ",\"Rate\"";
                }
            }
            if (isToCheckPreset && System.Windows.Controls.Validation.GetHasError(textBoxPreset))
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Failed setup for \"Preset\"";
                }
                else
                {
                    errorString += ",\"Preset\"";
                }
            }
            if (isToCheckUnit && System.Windows.Controls.Validation.GetHasError(textBoxUnit))
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Failed setup for \"Unit\"";
                }
                else
                {
                    errorString += ",\"Unit\"";
                }
            }
            if(hasError)
            {
                errorString += ".";
            }
            s = errorString;
            return hasError;
        }

        /// <summary>
        /// Reports missing Camera and Direction selections in the same message style as
        /// getCameraConfigHasError. With both flags false it always returns false with an empty
        /// string.
        /// </summary>
        bool getCameraSelectHasError(bool isToCheckCameraSet, bool isToCheckDirection, out string s)
        {
            CameraSet cameraSet = listBoxCameraType.SelectedItem as CameraSet;
            CameraDirection cameraDirection = listBoxCameraDirection.SelectedItem as CameraDirection;
            bool hasError = false; string errorString = "";

            if (isToCheckCameraSet && cameraSet == null)
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Please select \"Camera\"";
                }
                else
                {
                    errorString += ",\"Camera\"";
                }
            }
            if (isToCheckDirection && cameraDirection == null)
            {
                if(!hasError)
                {
                    hasError = true;
                    errorString += "Please select \"Direction\"";
                }
                else
                {
                    errorString += ",\"Direction\"";
                }
            }
            if(hasError)
            {
                errorString += ".";
            }
            s = errorString;
            return hasError;
        }

        /// <summary>
        /// Renders all seven buffer bytes as two-digit uppercase hex separated by spaces, so a byte
        /// of 12 appears as 0C.
        /// </summary>
        string createProtocol()
        {
            return string.Format(
                "{0:X2} {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2}",
                this.ArrayProtocol[0],
                this.ArrayProtocol[1],
                this.ArrayProtocol[2],
                this.ArrayProtocol[3],
                this.ArrayProtocol[4],
                this.ArrayProtocol[5],
                this.ArrayProtocol[6]
                );
        }
        /// <summary>
        /// Rebuilds the camera frame from the selected operation. Rotate and Zoom need a camera and
        /// a direction plus valid Address and Rate. Save needs a camera plus valid Address, Preset
        /// and Unit, and Call checks only Unit. When a check fails, s already holds its message
        /// from the out parameter and is shown instead of a frame, and the buffer is not written.
        /// </summary>
        private void refreshCameraCode()
        {
            CameraSet cameraSet = listBoxCameraType.SelectedItem as CameraSet;
            CameraOperate cameraOperate = listBoxCameraOperate.SelectedItem as CameraOperate;
            CameraDirection cameraDirection = listBoxCameraDirection.SelectedItem as CameraDirection;

            this.textBlockCreateCode.Text = "";
            string s = "";

            if (cameraOperate != null)
            {
                if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_TURN)    // pan tilt
                {
                    if (!getCameraSelectHasError(true, true, out s))
                    {
                        if (!getCameraConfigHasError(true, true, false, false, out s))
                        {
                            this.ArrayProtocol[1] = Protocol.USB_PTC_CAMERA_MOVE_TURN;
                            this.ArrayProtocol[2] = this.currentCameraSet.CameraIndex;
                            this.ArrayProtocol[3] = this.currentCameraSet.Address;
                            // cameraDirection is not null here because the selection check with
                            // isToCheckDirection set to true has passed.
                            this.ArrayProtocol[4] = cameraDirection.DirectionCode;
                            // A Stop direction puts the fixed value 0x0F in byte 5 instead of the
                            // rate; any other direction sends TurnRate.
                            if (cameraDirection.DirectionCode == 0)   // stop
                            {
                                this.ArrayProtocol[5] = 0x0F;
                            }
                            else
                            {
                                this.ArrayProtocol[5] = this.currentCameraSet.TurnRate;
                            }
                            s = createProtocol();
                        }
                    }
                }
                else if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_ZOOM)    // Zoom in/out
                {
                    if (!getCameraSelectHasError(true, true, out s))
                    {
                        if (!getCameraConfigHasError(true, true, false, false, out s))
                        {
                            this.ArrayProtocol[1] = Protocol.USB_PTC_CAMERA_MOVE_ZOOM;
                            this.ArrayProtocol[2] = this.currentCameraSet.CameraIndex;
                            this.ArrayProtocol[3] = this.currentCameraSet.Address;
                            this.ArrayProtocol[4] = cameraDirection.DirectionCode;
                            // For zoom, the Stop case uses the fixed byte 0x30 rather than the
                            // rotate value 0x0F.
                            if (cameraDirection.DirectionCode == 0)   // stop
                            {
                                this.ArrayProtocol[5] = 0x30;
                            }
                            else
                            {
                                this.ArrayProtocol[5] = this.currentCameraSet.TurnRate;
                            }
                            s = createProtocol();
                        }
                    }
                }
                else if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_SAVE)    // Save
                {
                    if (!getCameraSelectHasError(true, false, out s))
                    {
                        // Byte 4 carries the preset, so Address, Preset and Unit can each block
                        // a Save frame.
                        if (!getCameraConfigHasError(true, false, true, true, out s))
                        {
                            this.ArrayProtocol[1] = Protocol.USB_PTC_CAMERA_MOVE_SAVE;
                            this.ArrayProtocol[2] = this.currentCameraSet.CameraIndex;
                            this.ArrayProtocol[3] = this.currentCameraSet.Address;
                            this.ArrayProtocol[4] = this.currentCameraSet.Preset;
                            this.ArrayProtocol[5] = this.currentCameraSet.Unit;
                            s = createProtocol();
                        }
                    }
                }
                else if (cameraOperate.OperateCode == Protocol.USB_PTC_CAMERA_MOVE_CALL)    // call
                {
                    // With both flags false this check always passes and only sets s to an empty
                    // string.
                    if (!getCameraSelectHasError(false, false, out s))
                    {
                        if (!getCameraConfigHasError(false, false, false, true, out s))
                        {
                            this.ArrayProtocol[1] = Protocol.USB_PTC_CAMERA_MOVE_CALL;
                            // Call sends the Unit in byte 2 and zeros in bytes 3 to 5, with no
                            // camera index or address.
                            this.ArrayProtocol[2] = this.currentCameraSet.Unit;
                            this.ArrayProtocol[3] = 0;
                            this.ArrayProtocol[4] = 0;
                            this.ArrayProtocol[5] = 0;
                            s = createProtocol();
                        }
                    }
                }
            }
            else
            {
                s = "Please select \"Operation\".";
            }
            this.textBlockCreateCode.Text = s;
        }

        /// <summary>
        /// Builds a settings frame: byte 1 is the selected setting's code, bytes 2 and 3 hold its
        /// value, and bytes 4 and 5 are zero. A validation error on the parameter box shows a
        /// message instead and leaves the buffer as it was.
        /// </summary>
        void refreshMeetSetCode()
        {
            MeetSet meetSet = listBoxMeetSet.SelectedItem as MeetSet;
            string s = "";
            if (meetSet != null)
            {
                if (System.Windows.Controls.Validation.GetHasError(textBoxSetParameter))
                {
                    s = "Failed setup for \"parameter\".";
                }
                else
                {
                    this.ArrayProtocol[1] = meetSet.SetCode;
                    // Time Off can exceed one byte, so it is sent high byte first across bytes 2
                    // and 3: 999 is 0x03E7, which gives 03 then E7.
                    if (meetSet.SetCode == Protocol.USB_PTC_SET_SPEAK_TIME)  // Setup Time Off
                    {
                        this.ArrayProtocol[2] = (byte)(currentMeetSet.SetParameter >> 8);
                        this.ArrayProtocol[3] = (byte)(currentMeetSet.SetParameter);
                    }
                    else
                    {
                        // Other settings fit in one byte, with byte 3 zero: Capacity 127 gives 7F
                        // 00.
                        this.ArrayProtocol[2] = (byte)currentMeetSet.SetParameter;
                        this.ArrayProtocol[3] = 0;
                    }
                    this.ArrayProtocol[4] = 0;
                    this.ArrayProtocol[5] = 0;
                    s = createProtocol();
                }
            }
            else
            {
                s = "Please select setup content.";
            }
            this.textBlockCreateCode.Text = s;
        }
        /// <summary>
        /// Builds the microphone frame with UnitOpenIndex in byte 2 and the open or close code in
        /// byte 3. If the unit box has a range error and no radio button is chosen, the range error
        /// is the message shown.
        /// </summary>
        void refreshMicControlCode()
        {
            string s = "";
            if (System.Windows.Controls.Validation.GetHasError(textBoxUnitOpen))
            {
                s = "Failed setup for \"unit\".";
            }
            else if (this.radioButtonOpen.IsChecked == false && this.radioButtonClose.IsChecked == false)
            {
                s = "Please select unit.";
            }
            else
            {
                this.ArrayProtocol[1] = Protocol.USB_PTC_MEET_CONTROL_MIC;
                this.ArrayProtocol[2] = this.currentMeetSet.UnitOpenIndex;

                if (this.radioButtonOpen.IsChecked == true)
                {
                    this.ArrayProtocol[3] = Protocol.USB_PTC_MEET_CONTROL_MIC_OPEN;
                }
                if (this.radioButtonClose.IsChecked == true)
                {
                    this.ArrayProtocol[3] = Protocol.USB_PTC_MEET_CONTROL_MIC_CLOSE;
                }
                this.ArrayProtocol[4] = 0;
                this.ArrayProtocol[5] = 0;
                s = createProtocol();
            }
            this.textBlockCreateCode.Text = s;
        }

        /// <summary>
        /// Focus on any control of a group regenerates that group's frame, so the shared output
        /// text shows the group being edited.
        /// </summary>
        private void UIElement_GotFocus(object sender, RoutedEventArgs e)
        {
            if (e.Source == listBoxMeetSet || e.Source == textBoxSetParameter)
            {
                refreshMeetSetCode();
            }
            else if(e.Source == listBoxCameraType || 
                e.Source == listBoxCameraOperate || 
                e.Source == listBoxCameraDirection ||
                e.Source == textBoxAddress ||
                e.Source == textBoxRate ||
                e.Source == textBoxPreset ||
                e.Source == textBoxUnit)
            {
                refreshCameraCode();
            }
            else if (e.Source == textBoxUnitOpen)
            {
                refreshMicControlCode();
            }
        }

        /// <summary>
        /// A text edit regenerates the frame for the group that owns the edited box, so the output
        /// follows typing.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.Source == textBoxSetParameter)
            {
                refreshMeetSetCode();
            }
            else if(e.Source == textBoxAddress ||
                e.Source == textBoxRate ||
                e.Source == textBoxPreset ||
                e.Source == textBoxUnit)
            {
                refreshCameraCode();
            }
            else if (e.Source == textBoxUnitOpen)
            {
                refreshMicControlCode();
            }
        }
    }
    /// <summary>
    /// One row of the meeting settings list. SetCode goes to byte 1 of the frame, and Min and Max
    /// are the inclusive range used for the parameter rule and for pulling values back into range.
    /// </summary>
    public class MeetSet
    {
        public MeetSet(string @set,byte code, int min, int max, string summary){
            Set = @set; SetCode = code; Min = min; Max = max; Summary = summary;
        }
        public string Set { get; set; }
        public byte SetCode { get; set; }
        public string Summary { get; set; }
        public int Min { get; set; }
        public int Max { get; set; }
    }
    /// <summary>
    /// One row of the operation list. OperateCode selects the branch in refreshCameraCode and
    /// becomes byte 1 of the frame.
    /// </summary>
    public class CameraOperate
    {
        public CameraOperate(string ope, byte code) { Operate = ope; OperateCode = code; }
        public string Operate { get; set; }
        public byte OperateCode { get; set; }
        /// <summary>
        /// _dataPrepare sets this list only for Rotate and Zoom; the Save and Call entries leave it
        /// null.
        /// </summary>
        public List<CameraDirection> listDirection { get; set; }
    }
    /// <summary>
    /// DirectionCode is copied into byte 4 of Rotate and Zoom frames, and a value of 0 selects the
    /// stop byte.
    /// </summary>
    public class CameraDirection
    {
        public CameraDirection(string dir, byte code) { Direction = dir; DirectionCode = code; }
        public string Direction { get; set; }
        public byte DirectionCode { get; set; }
    }
}
