/*
 * Holds the model and plug-in references in static fields and uses them to look up text for a key
 * under this module's name.
 */
using System;

using BelneVel.PlugIn;
using BelneVel.KRCModel;

namespace BelneVel.Reboot
{
    class GlobalData
    {

        internal static IKRCModel krcModel;
        internal static IPlugIn plugIn;

        private GlobalData()
        {

        }

        internal static String GetLanguageString(String key)
        {
            // Until OnConnection assigns the model, the key itself is returned, so labels show raw
            // key names.
            if (krcModel != null) return krcModel.Language.GetLanguageString(plugIn.ModuleName, key);
            return key;
        }
    }
}
