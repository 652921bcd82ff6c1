/*
 * Implements more-apps by only showing a message box when Open is called.
 */
namespace RENLAVO
{
    using UnityEngine;

    class DDEmptyMoreApps : IDDMoreApps
    {
        public DDEmptyMoreApps()
        {
        }

        public void Open()
        {
            DDMsg.msgBox("你点击了MoreApps");
        }

        
    }
}
