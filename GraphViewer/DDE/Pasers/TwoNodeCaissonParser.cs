/*
 * Maps a two-node caisson request onto the inherited Category and Title. Category names the
 * caisson from parts[1], and the code in parts[2], from 1 to 10, picks one of ten quantity titles
 * covering pressures, flowrates, valve opening, air, fluid surface and setting. Any other code
 * leaves Title unset.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public class TwoNodeCaissonParser : AbstractParser
    {
        public override void Initialise(string[] parts)
        {
            Category = "of two-node caisson " + parts[1];
            // Equals compares whole strings, so "10" is its own case and is never taken for "1",
            // whatever order the branches are in.
            if (parts[2].Equals("1"))
            {
                Title = "inlet pressure";
            }
            else if (parts[2].Equals("2"))
            {
                Title = "inlet flowrate";
            }
            else if (parts[2].Equals("3"))
            {
                Title = "outlet pressure";
            }
            else if (parts[2].Equals("4"))
            {
                Title = "outlet flowrate";
            }

            else if (parts[2].Equals("5"))
            {
                Title = "proportinal valve opening";
            }
            else if (parts[2].Equals("6"))
            {
                Title = "mass of air";
            }
            else if (parts[2].Equals("7"))
            {
                Title = "volume of air (vapour)";
            }
            else if (parts[2].Equals("8"))
            {
                Title = "position of fluid surface";
            }
            else if (parts[2].Equals("9"))
            {
                Title = "setting";
            }
            else if (parts[2].Equals("10"))
            {
                Title = "internal air pressure";
            }

        }
    }
}
