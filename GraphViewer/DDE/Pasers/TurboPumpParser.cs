/*
 * Maps a turbo pump request onto the inherited Category and Title. Category names the pump from
 * parts[1], and the code in parts[2], from 1 to 7, picks one of seven quantity titles such as
 * pressures, flowrates, setting, speed or torque. Any other code leaves Title unset.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public class TurboPumpParser : AbstractParser
    {

        public override void Initialise(string[] parts)
        {
            Category = "of turbo pump " + parts[1];
            // Codes are compared as exact strings, so "01" or " 1" matches none of them.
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
            else if (parts[2].Equals("6"))
            {
                Title = "speed";
            }
            else if (parts[2].Equals("7"))
            {
                Title = "torque";
            }

        }
    }
}
