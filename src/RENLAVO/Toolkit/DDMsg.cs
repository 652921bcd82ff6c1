/*
 * Shows PaperPlaneTools Alert dialogs. The two msgBox overloads write the text through DDLog.Log1
 * and show a single OK button with no action.
 */
using UnityEngine;
using PaperPlaneTools;
using System;

namespace RENLAVO {
    public static class DDMsg {

        public static void msgBox(string message) {
            RENLAVO.DDLog.Log1("INFO, " + message);
            var alert = new Alert("INFO", message);
            alert.SetPositiveButton("OK", null);
            alert.Show();
        }

        public static void msgBox(string message, string title) {
            RENLAVO.DDLog.Log1(title + message);
            var alert = new Alert(title, message);
            alert.SetPositiveButton("OK", null);
            alert.Show();
        }
        
        /// <summary>
        /// Shows two buttons and nothing is logged. Pressing the positive button runs
        /// callback(true) and the negative one runs callback(false), so the caller learns the
        /// choice only through the callback.
        /// </summary>
        public static void confirmBox(string message, string title, System.Action<bool> callback, string positiveButton = "YES", string negativeButton = "NO")
        { 
            var alert = new Alert(title, message);
            alert.SetPositiveButton(positiveButton, () => callback(true));
            alert.SetNegativeButton(negativeButton, () => callback(false));
            alert.Show();
        }
    }
}
