/*
 * A plain data holder with six private fields, each exposed through a get/set property. The
 * properties do no validation and raise no change events, so code handling a dialog notification
 * reads and writes the values directly. Values not assigned stay at their type defaults.
 */
using System.Windows.Forms;

namespace SolriRo
{
    /// <summary>
    /// Represents the input data from a notification sent by the Vista Task Dialog.
    /// </summary>
    public class VistaTaskDialogNotificationArgs
    {
        /// <summary>
        /// Until assigned, buttonId and timerTickCount are 0, hyperlink is null, both flags are
        /// false, and notification has its enum's zero value.
        /// </summary>
        private VistaTaskDialogNotification notification;
        private int buttonId;
        private string hyperlink;
        /// <summary>
        /// Unsigned, so a tick count can never be negative.
        /// </summary>
        private uint timerTickCount;
        private bool verificationFlagChecked;
        private bool expanded;

        public VistaTaskDialogNotification Notification
        {
            get
            {
                return notification;
            }
            set
            {
                notification = value;
            }
        }

        public int ButtonId
        {
            get
            {
                return buttonId;
            }
            set
            {
                buttonId = value;
            }
        }

        /// <summary>
        /// Null unless a caller sets it. Readers should handle a missing hyperlink.
        /// </summary>
        public string Hyperlink
        {
            get
            {
                return hyperlink;
            }
            set
            {
                hyperlink = value;
            }
        }

        public uint TimerTickCount
        {
            get
            {
                return timerTickCount;
            }
            set
            {
                timerTickCount = value;
            }
        }

        public bool VerificationFlagChecked
        {
            get
            {
                return verificationFlagChecked;
            }
            set
            {
                verificationFlagChecked = value;
            }
        }

        public bool Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
            }
        }
    } // VistaTaskDialogNotificationArgs
} // SolriRo
