/*
 * Maps a type code to a fresh parser instance, one concrete parser per code; for example, PIPE
 * gives PipeParser and SWCH gives SwitchParser. Codes are matched exactly, case included, under
 * the current culture, so pipe would not match.
 */
using System;

namespace GraphViewer.DDE.Pasers
{
    public static class ParserFactory
    {
        /// <summary>
        /// A null type throws NullReferenceException from the Equals call.
        /// </summary>
        public static AbstractParser GetParser(String type)
        {
            AbstractParser lParser = null;

            if (type.Equals("PIPE", StringComparison.CurrentCulture))
            {
                lParser = new PipeParser();
            }
            else if (type.Equals("SWCH", StringComparison.CurrentCulture))
            {
                lParser = new SwitchParser();
            }
            else if (type.Equals("PUMP", StringComparison.CurrentCulture))
            {
                lParser = new PumpParser();
            }
            else if (type.Equals("IPMP", StringComparison.CurrentCulture))
            {
                lParser = new InertialPumpParser();
            }
            else if (type.Equals("TPMP", StringComparison.CurrentCulture))
            {
                lParser = new TurboPumpParser();
            }
            else if (type.Equals("VALV", StringComparison.CurrentCulture))
            {
                lParser = new ValveParser();
            }
            else if (type.Equals("CAPI", StringComparison.CurrentCulture))
            {
                lParser = new TwoNodeCaissonParser();
            }
            else if (type.Equals("GPLC", StringComparison.CurrentCulture))
            {
                lParser = new PressureLossParser();
            }
            else if (type.Equals("LSRV", StringComparison.CurrentCulture))
            {
                lParser = new LiquidSurgeParser();
            }

            // Unknown codes fall through every branch and return null, so callers must check
            // before calling Initialise.
            return lParser;

        }

    }
}
