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

        public string Title { get; }
        public string Message { get; }
        public string PositiveButton { get; private set; }
        public string NegativeButton { get; private set; }

        public void SetPositiveButton(string label, Action action)
        {
            PositiveButton = label;
            mPositiveAction = action;
        }

        public void SetNegativeButton(string label, Action action)
        {
            NegativeButton = label;
            mNegativeAction = action;
        }

        public void Show()
        {
            sShown.Add(this);
        }

        // Presses the button with that label: the alert closes, then the button's action runs. False if no such button.
        public bool Press(string aButton)
        {
            if (aButton == null || (aButton != PositiveButton && aButton != NegativeButton))
            {
                return false;
            }
            sShown.Remove(this);
            (aButton == PositiveButton ? mPositiveAction : mNegativeAction)?.Invoke();
            return true;
        }
    }
}
