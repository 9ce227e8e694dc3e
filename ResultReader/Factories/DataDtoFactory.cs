using ResultReader.DTO;
using System.Collections.Generic;

namespace ResultReader.Factories
{
    /// <summary>
    /// Builds the axis DTOs of the file's axis lines, and gives the sides the chart axes start on.
    /// </summary>
    public static class DataDtoFactory
    {
        /// <summary>
        /// Texts that AxisLocationConverter reads.
        /// </summary>
        public static string YAxisPosition = "Left";
        public static string XAxisPosition = "Bottom";

        public static AxisDTO GetXDataDto(string line)
        {
            return createAxisDto(line);
        }

        public static AxisDTO GetYDataDto(string line)
        {
            return createAxisDto(line);
        }

        /// <summary>
        /// One AxisDTO per axis line for the life of the process, as AxisCreationFactory keeps one
        /// chart axis per key, so curves on the same axis pool their ranges in it.
        /// </summary>
        private static Dictionary<string, AxisDTO> mAxisDtos = new Dictionary<string, AxisDTO>();

        /// <summary>
        /// The axis line is both the title and the key, so curves whose axis lines are the same
        /// share one chart axis.
        /// </summary>
        private static AxisDTO createAxisDto(string line)
        {
            AxisDTO axisDTO;
            if (!mAxisDtos.TryGetValue(line, out axisDTO))
            {
                axisDTO = new AxisDTO();
                axisDTO.AxisTitle = line;
                axisDTO.key = line;
                mAxisDtos.Add(line, axisDTO);
            }
            return axisDTO;
        }
    }
}
