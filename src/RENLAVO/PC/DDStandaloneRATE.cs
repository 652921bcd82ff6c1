/*
 * Shows a fixed message box as the whole rating action.
 */
using UnityEngine;


namespace RENLAVO
{
    internal class DDStandaloneRATE : IDDRATE
    {
        public void Rate()
        {
            DDMsg.msgBox("这是评星功能");
        }
    }
}
