/*
 * Shows an in-window message panel and blocks the caller until it is dismissed, then returns which
 * of up to three buttons was pressed. ShowModalDialog fills in the icon, title, text and button
 * labels, starts the show storyboard, then runs a loop that keeps the dispatcher handling input
 * and rendering. A button click records its choice in _result and calls closeDialog, which sets
 * _hideRequest and starts the hide storyboard. CancelModalDialog takes the same path without
 * setting a result. The two fields are shared between the waiting loop and these handlers, all on
 * the UI thread.
 */
#region

using System;
using System.Media;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;

#endregion

namespace ThirdOrderIntercept.User_Controls
{
    public partial class ModalDialog : UserControl
    {
        #region Constructor

        /// <summary>
        /// Starts Hidden so nothing shows before the first ShowModalDialog call; Hidden keeps the
        /// control's layout space, unlike Collapsed.
        /// </summary>
        public ModalDialog()
        {
            InitializeComponent();

            Visibility = System.Windows.Visibility.Hidden;
        }

        #endregion

        #region Enums

        /// <summary>
        /// BUTTON_NONE is what ShowModalDialog returns when the dialog was closed by
        /// CancelModalDialog or cut short by dispatcher shutdown.
        /// </summary>
        public enum ModalDialogButton
        {
            BUTTON_NONE,
            BUTTON_1,
            BUTTON_2,
            BUTTON_3
        }

        public enum ModalDialogType
        {
            OK, //1 button with "OK", "OK"
            OK_CANCEL, //2 buttons with "OK" and "CANCEL", "OK"
            YES_NO, //2 buttons with "YES" and "NO", "OK"
            YES_NO_CANCEL, //3 buttons with "YES", "NO" and "CANCEL", "OK"
            CUSTOM_1_BUTTON, //1 button, titles defined in the call
            CUSTOM_2_BUTTONS, //2 buttons, titles defined in the call
            CUSTOM_3_BUTTONS, //3 buttons, titles defined in the call
            CUSTOM_NO_BUTTONS //no buttons
        }

        #endregion
        
        #region Variables

        /// <summary>
        /// closeDialog sets this and the wait loop in ShowModalDialog polls it; the loop ends on
        /// the first pass after it becomes true.
        /// </summary>
        private bool _hideRequest;
        private ModalDialogButton _result = ModalDialogButton.BUTTON_NONE;

        #endregion

        #region Methods

        /// <summary>
        /// Must be called on this control's UI thread, because it touches the named elements and
        /// pumps this control's Dispatcher. It does not return until a button click,
        /// CancelModalDialog or shutdown ends the wait loop.
        /// </summary>
        public ModalDialogButton ShowModalDialog(
            string icon,
            string title, 
            string text, 
            ModalDialogType buttonType,
            ModalDialogButton defaultButton = ModalDialogButton.BUTTON_NONE,
            bool playSound = false,
            string button1CustomLabel = "Button 1", 
            string button2CustomLabel = "Button 2", 
            string button3CustomLabel = "Button 3")
        {
            #region Clear Values and Setup Parameters
            
            // icon is a resource key, not a path; FindResource throws when no resource has that
            // key, while a null or empty key clears the icon.
            if (! String.IsNullOrEmpty(icon) )
                dialogIcon.Fill = (System.Windows.Media.Brush)Application.Current.FindResource(icon);
            else
                dialogIcon.Fill = null;

            if (!String.IsNullOrEmpty(title))
                dialogTitle.Text = title;
            else
                dialogTitle.Text = "";
            
            if(! String.IsNullOrEmpty(text) )
                dialogText.Text = text;
            else
                dialogText.Text = "";

            // Hide all the buttons
            button1.Visibility = System.Windows.Visibility.Collapsed;
            button2.Visibility = System.Windows.Visibility.Collapsed;
            button3.Visibility = System.Windows.Visibility.Collapsed;
            // All four elements start collapsed so buttons left over from an earlier dialog with
            // more buttons do not stay visible. CUSTOM_NO_BUTTONS has no case below, so its
            // buttons and separator stay collapsed, and such a dialog can close only through
            // CancelModalDialog or shutdown.
            rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Collapsed;

            // Set Buttons Visibility 
            switch (buttonType)
            {
                case ModalDialogType.OK: //1 button with "OK", "OK"
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = "OK";
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.OK_CANCEL: //2 buttons with "OK" and "CANCEL", "OK"
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = "OK";
                    button2.Visibility = System.Windows.Visibility.Visible;
                    button2.Content = "Cancel";
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.YES_NO: //2 buttons with "YES" and "NO", "OK"
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = "Yes";
                    button2.Visibility = System.Windows.Visibility.Visible;
                    button2.Content = "No";
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.YES_NO_CANCEL: //3 buttons with "YES", "NO" and "CANCEL", "OK"
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = "Yes";
                    button2.Visibility = System.Windows.Visibility.Visible;
                    button2.Content = "No";
                    button3.Visibility = System.Windows.Visibility.Visible;
                    button3.Content = "Cancel";
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.CUSTOM_1_BUTTON: //1 buttons, titles defined in the call
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = button1CustomLabel;
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.CUSTOM_2_BUTTONS: //2 buttons, titles defined in the call
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = button1CustomLabel;
                    button2.Visibility = System.Windows.Visibility.Visible;
                    button2.Content = button2CustomLabel;
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
                case ModalDialogType.CUSTOM_3_BUTTONS: //3 buttons, titles defined in the call
                    button1.Visibility = System.Windows.Visibility.Visible;
                    button1.Content = button1CustomLabel;
                    button2.Visibility = System.Windows.Visibility.Visible;
                    button2.Content = button2CustomLabel;
                    button3.Visibility = System.Windows.Visibility.Visible;
                    button3.Content = button3CustomLabel;
                    rectangleDialogPanelSeparator.Visibility = System.Windows.Visibility.Visible;
                    break;
            }

            // Restores the tab stops that closeDialog cleared on the previous dismissal.
            button1.IsTabStop = true;
            button2.IsTabStop = true;
            button3.IsTabStop = true;

            // All three are cleared first so an earlier call's default does not carry over;
            // IsDefault lets Enter activate that button, and BUTTON_NONE leaves no button as
            // default.
            button1.IsDefault = false;
            button2.IsDefault = false;
            button3.IsDefault = false;

            switch (defaultButton)
            {
                case ModalDialogButton.BUTTON_1:
                    button1.IsDefault = true;
                    break;
                case ModalDialogButton.BUTTON_2:
                    button2.IsDefault = true;
                    break;
                case ModalDialogButton.BUTTON_3:
                    button3.IsDefault = true;
                    break;
                case ModalDialogButton.BUTTON_NONE:
                    break;
            }

            if (playSound)
                SystemSounds.Exclamation.Play();

            #endregion

            // Show the panel
            Visibility = System.Windows.Visibility.Visible;
            
            // Looks up the storyboard by key in this control's Resources and begins it with this
            // control as its target scope.
            showHidePanel("storyboardShowDialogPanel", this);

            // We wait here until the button was pressed. 
            _hideRequest = false;
            // A dialog closed without a button returns BUTTON_NONE, not an earlier dialog's choice.
            _result = ModalDialogButton.BUTTON_NONE;

            // Each pass queues an empty delegate at Background priority and waits for it to run.
            // The dispatcher first runs every queued item of higher priority, such as input,
            // rendering and the Click handlers that set _hideRequest. The 20 ms sleep keeps the
            // loop from spinning the processor, so the flag is seen about one sleep after the
            // click.
            while (!_hideRequest)
            {
                // Once shutdown has begun, the loop stops instead of waiting on a dispatcher that
                // is going away, and the method returns whatever _result holds.
                if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
                {
                    break;
                }

                // DispatcherPriority set to Background.
                Dispatcher.Invoke(DispatcherPriority.Background,
                    new ThreadStart(delegate { }));

                // Pause allowing other events to fire allow control events to process
                // thread blocked
                Thread.Sleep(20);
            }

            // _result holds the button pressed in this dialog, or BUTTON_NONE when it was
            // cancelled or cut short by shutdown.
            return _result;
        }

        /// <summary>
        /// Closes the dialog from code without changing _result, so the waiting ShowModalDialog
        /// returns BUTTON_NONE.
        /// </summary>
        public void CancelModalDialog()
        {
            closeDialog();
        }

        /// <summary>
        /// This is the shared exit for button clicks and CancelModalDialog. Tab stops and defaults
        /// are cleared so neither Tab nor Enter can reach the buttons while the hide storyboard
        /// runs.
        /// </summary>
        private void closeDialog()
        {
            // Make buttons not tab stops before hiding dialog
            button1.IsTabStop = false;
            button2.IsTabStop = false;
            button3.IsTabStop = false;
            button1.IsDefault = false;
            button2.IsDefault = false;
            button3.IsDefault = false;

            // Set before the hide storyboard starts; the wait loop sees it on its next pass and
            // returns without waiting for the animation to finish.
            _hideRequest = true;

            showHidePanel("storyboardHideDialogPanel", this);
        }

        private void button1_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The result is stored before closeDialog so the value is already in place when the
            // wait loop ends.
            _result = ModalDialogButton.BUTTON_1;
            closeDialog();
        }

        private void button2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same order as button1_Click: the result is stored before closing.
            _result = ModalDialogButton.BUTTON_2;
            closeDialog();
        }

        private void button3_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same order as button1_Click: the result is stored before closing.
            _result = ModalDialogButton.BUTTON_3;
            closeDialog();
        }

        //Show Animations

        private void showHidePanel(string storyboard, ModalDialog dialog)
        {
            ((Storyboard)Resources[storyboard]).Begin(dialog);
        }

        #endregion
    }
}
