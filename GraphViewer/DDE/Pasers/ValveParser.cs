/*
 * Maps a valve request onto the inherited Category and Title. Category names the valve from
 * parts[1], and the code in parts[2], from 1 to 5, picks the inlet or outlet pressure, the inlet
 * or outlet flowrate, or the setting. Any other code leaves Title unset.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public class ValveParser : AbstractParser
    {
        public override void Initialise(string[] parts)
        {
            Category = "of valve " + parts[1];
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
                Title = "setting";
            }

        }
    }
}
