/*
 * Builds automatic speech asset paths from a line's owner name and from a tag between the first
 * '&' and the first space in its text. The constructor installs CustomAssetPathAndName as the path
 * override.
 */
using UnityEngine;

namespace AC
{
    [System.Serializable]
    public class DebugManager : ScriptableObject
    {
    }

    [System.Serializable]
    public class SpeechManagerCustom : SpeechManager
    {
        public string CustomAssetPathAndName(SpeechLine speechLine, string language, bool forLipsync = false)
        {
            if (string.IsNullOrEmpty(speechLine.owner))
                return "";

            var charName = speechLine.owner.Replace("Char", "");
            var voiceActorName = charName.Length > 3 ? charName.Substring(0, 4) : charName;

            var textBetweenAmps = speechLine.text;
            int indexAmp = textBetweenAmps.IndexOf("&");
            int indexSpace = textBetweenAmps.IndexOf(" ");

            // Owner "CharBobby" with text "&12 Hi" gives folder "Bobby" and name "BOBB12". With no
            // '&', or with the first space not after it, the result is empty.
            if (indexAmp != -1 && indexSpace > indexAmp)
                textBetweenAmps = textBetweenAmps.Substring(indexAmp + 1, indexSpace - indexAmp - 1);
            else 
                return string.Empty;

            voiceActorName += textBetweenAmps;

            voiceActorName = voiceActorName.ToUpper();

            return AutoSpeechFolder + charName + "/" + voiceActorName;
        }

        SpeechManagerCustom()
        {
            GetAutoAssetPathAndNameOverride = CustomAssetPathAndName;
        }
    }

}
