namespace GraphViewer.DDE.Pasers
{
    public class PumpParser : AbstractParser
    {

        #region initialization

        /// <summary>
        /// Sets the category and the title from the message parts.
        /// </summary>
        /// <param name="parts">The parts of the message.</param>
        public override void Initialise(string[] parts)
        {
            // parts must hold at least three entries, or indexing throws; parts[1] is the pump
            // number and parts[2] the reading code.
            Category="of pump " + parts[1];
            // Codes outside 1 to 5 leave Title unchanged rather than clearing it.
            if (parts[2].Equals("1"))
                Title = "inlet pressure";
            else if (parts[2].Equals("2"))
                Title = "outlet pressure";
            else if (parts[2].Equals("3"))
                Title = "inlet flowrate";
            else if (parts[2].Equals("4"))
                Title = "outlet flowrate";
            else if (parts[2].Equals("5"))
                Title = "setting";
                

        }



        #endregion


    }
}
