/*
 * Declares TextToSpeechUtil in its namespace as a class with no members.
 */
namespace RocketLauncher.Utils.TextToSpeech
{
    public class TextToSpeechUtil
    {
     
    }
}
