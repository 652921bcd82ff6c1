/*
 * Shows a fixed message box instead of opening any store page.
 */
using UnityEngine;


namespace RENLAVO
{
    public class DDStandaloneMoreApps : IDDMoreApps
    {
        public void Open()
        {
            DDMsg.msgBox("你点击了MoreApps");
        }
    }
}
