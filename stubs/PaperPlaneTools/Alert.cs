// Stand-in for PaperPlaneTools (native alert dialog plug-in): Alert.
using System;
using System.Collections.Generic;

namespace PaperPlaneTools
{
    public class Alert
    {
        // The alerts on screen, oldest first; the host answers one with Press.
        public static readonly List<Alert> sShown = new List<Alert>();

        Action mPositiveAction;
        Action mNegativeAction;

        public Alert(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveButton { get; private set; }
        public string NegativeButton { get; private set; }

        public Alert SetPositiveButton(string label, Action action)
        {
            PositiveButton = label;
            mPositiveAction = action;
            return this;
        }

        public Alert SetNegativeButton(string label, Action action)
        {
            NegativeButton = label;
            mNegativeAction = action;
            return this;
        }

        public void Show()
        {
            sShown.Add(this);
        }

        // Presses the button with that label: the alert closes, then the button's action runs. False if no such button.
        public bool Press(string aButton)
        {
            Action action;
            if (aButton == null)
            {
                return false;
            }
            if (aButton == PositiveButton)
            {
                action = mPositiveAction;
            }
            else if (aButton == NegativeButton)
            {
                action = mNegativeAction;
            }
            else
            {
                return false;
            }
            sShown.Remove(this);
            if (action != null)
            {
                action();
            }
            return true;
        }
    }
}
