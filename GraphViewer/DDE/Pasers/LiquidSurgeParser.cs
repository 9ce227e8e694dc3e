/*
 * Sets a relief-valve category and a title for one message. The valve identifier comes from the
 * second part and a numeric code from the third.
 */
namespace GraphViewer.DDE.Pasers
{
    public class LiquidSurgeParser : AbstractParser
    {

        #region initialize

        public override void Initialise(string[] parts)
        {
            Category="of relief valve " + parts[1];
            // Codes 1 to 6 pick a title. Any other code leaves Title unchanged, and parts must
            // hold at least three entries.
            if (parts[2].Equals("1"))
                Title = "inlet pressure";
            else if (parts[2].Equals("2"))
                Title = "outlet pressure";
            else if (parts[2].Equals("3"))
                Title = "inlet flowrate";
            else if (parts[2].Equals("4"))
                Title = "outlet flowrate";
            else if (parts[2].Equals("5"))
                Title = "accumulated volume";
            else if (parts[2].Equals("6"))
                Title = "setting";
               
        }



        #endregion

    }
}
