/*
 * Sets a readable category and title for an inertial-pump result from its split parts. The second
 * part names the pump, and the third is a code from 1 to 8 that selects the measured quantity.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
  public class InertialPumpParser : AbstractParser
  {
    public override void Initialise(string[] parts)
    {
      Category = "of inertial pump " + parts[1];
      // A code outside 1–8 leaves Title unchanged.
      if (parts[2].Equals("1"))
        Title = "inlet pressure";
      else if(parts[2].Equals("2"))
        Title = "outlet pressure";
      else if(parts[2].Equals("3"))
        Title = "inlet flowrate";
      else if(parts[2].Equals("4"))
        Title = "outlet flowrate";
      else if(parts[2].Equals("5"))
        Title = "setting";
      else if(parts[2].Equals("6"))
        Title = "speed";
      else if(parts[2].Equals("7"))
        Title = "resistant torque";
      else if(parts[2].Equals("8"))
        Title = "driving torque";

    }
  }
}
