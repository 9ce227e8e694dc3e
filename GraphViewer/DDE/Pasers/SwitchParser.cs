/*
 * Sets Category from the switch name in parts[1] and Title from parts[2], where 1 means input
 * variable and 2 means output pressure; other codes leave Title unchanged.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public class SwitchParser: AbstractParser
    {
        public override void Initialise(string[] parts)
        {
            Category = "of ON/OFF switch " + parts[1];

            if (parts[2].Equals("1"))
            {
                Title = "input variable";
            }
            else if (parts[2].Equals("2"))
            {
                Title = "output pressure";

            }
        }
    }
}
