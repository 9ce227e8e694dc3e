/*
 * Maps a pressure loss component request onto the inherited Category and Title. Category names the
 * component from parts[1], and the code in parts[2] picks one of five quantity titles. Codes
 * outside 1 to 5 leave Title unset.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public class PressureLossParser : AbstractParser
    {
        public override void Initialise(string[] parts)
        {
            Category = "of gen. press. loss comp. " + parts[1];
            if (parts[2].Equals("1"))
            {
                Title = "inlet pressure";
            }
            else if (parts[2].Equals("2"))
            {
                Title = "outlet pressure";
            }
            else if (parts[2].Equals("3"))
            {
                Title = "inlet flowrate";
            }
            else if (parts[2].Equals("4"))
            {
                Title = "outlet flowrate";
            }
            else if (parts[2].Equals("5"))
            {
                Title = "pressure loss";
            }

        }
    }
}
