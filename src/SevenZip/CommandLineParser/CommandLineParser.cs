/*
 * Plain data holders for command-line parsing: SwitchResult records a switch and its trailing
 * strings, and CommandForm pairs an ID string with a post-string mode flag.
 */
namespace SevenZip.CommandLineParser
{
  using System.Collections;

  public class SwitchResult
  {
    public bool ThereIs;
    public bool WithMinus;
    public ArrayList PostStrings = new ArrayList();
    public int PostCharIndex;
    public SwitchResult()
    {
      // A new result reports no switch present.
      ThereIs = false;
    }
  }

  public class CommandForm
  {
    public bool PostStringMode;
    public string IDString = "";

    public CommandForm(string idString, bool postStringMode)
    {
      IDString = idString;
      PostStringMode = postStringMode;
    }
  }

  class CommandSubCharsSet
  {
    public string Chars = "";
    public bool EmptyAllowed;
  }
}
