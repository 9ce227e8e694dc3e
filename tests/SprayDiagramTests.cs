using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using SprayDiagram;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The spray model as Window1.Generate joins it: XMLFile, Settings, new Model(),
    /// CreateSprayPattern, SobelFilter. XMLFile and Settings are shared, so these tests stay in
    /// one class and run one after another.
    /// </summary>
    public class SprayDiagramTests
    {
        private static Model Generate(string vesselAndNozzles, int resolution, double critDensity)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "<SprayDiagram>" + vesselAndNozzles +
                "<Units Unit=\"L/min/m2\" ToUnitFactor=\"60000\" DecimalPlaces=\"2\" /></SprayDiagram>");
            XMLFile.Load(path);
            File.Delete(path);
            Settings.GetSettings.Resolution = ResolutionFromInt.Get(resolution);
            Model model = new Model();
            model.CreateSprayPattern(true, 0, critDensity, Color.Blue, Color.Red);
            return model;
        }

        private static IEnumerable<CoordinatePixel> All(Model model)
        {
            return model.Vessel.pixels.SelectMany(row => row);
        }

        // Aims and texture places (u across, v down) worked out from each mesh's texture
        // coordinates: sphere u = phi/2π, v = theta/π; vertical cylinder u = theta/2π,
        // v = 1/2 - z/length; horizontal cylinder u = y/length + 1/2, v = 1 - theta/2π;
        // rectangular area u = x/length + 1/2, v = y/width + 1/2.
        [Theory]
        [InlineData("<Vessel Type=\"SPHERE\" Dimensions=\"10\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"8\" Z=\"0\" /></Nozzles>",
            0, 5, 0, 0.25, 0.5)]
        [InlineData("<Vessel Type=\"VERTICAL_CYLINDER\" Dimensions=\"10 4\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"5\" Z=\"2\" /></Nozzles>",
            0, 2, 2, 0.25, 0.3)]
        [InlineData("<Vessel Type=\"HORIZONTAL_CYLINDER\" Dimensions=\"10 4\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"1\" Z=\"5\" /></Nozzles>",
            0, 1, 2, 0.6, 0.75)]
        [InlineData("<Vessel Type=\"RECTANGULAR_AREA\" Dimensions=\"10 6 8\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"2\" Y=\"1\" Z=\"-2\" /><Nozzle X=\"-3\" Y=\"1.5\" Z=\"-1\" /></Nozzles>",
            2, 1, -4, 0.7, 0.6667)]
        public void PatternIsDensestWhereANozzleAimsAndZeroWhereNoneReaches(string vesselAndNozzles, double aimX, double aimY, double aimZ, double u, double v)
        {
            Model model = Generate(vesselAndNozzles, 30, 0);

            CoordinatePixel densest = All(model).OrderByDescending(p => p.FlowDensity).First();
            Assert.True((densest.Position - new c3(aimX, aimY, aimZ)).Length < 0.5);

            // The densest pixel sits where the mesh puts that part of the texture.
            int row = model.Vessel.pixels.FindIndex(r => r.Contains(densest));
            int column = model.Vessel.pixels[row].IndexOf(densest);
            Assert.InRange(column + 0.5 - u * model.SprayPattern.Resolution.Width, -1.5, 1.5);
            Assert.InRange(row + 0.5 - v * model.SprayPattern.Resolution.Height, -1.5, 1.5);

            CoordinatePixel farthest = All(model).OrderByDescending(p => (p.Position - densest.Position).Length).First();
            Assert.Equal(0, farthest.FlowDensity);
        }

        [Fact]
        public void PixelsBelowTheCriticalDensityTakeTheWarningColour()
        {
            const string sphere = "<Vessel Type=\"SPHERE\" Dimensions=\"10\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"0\" Z=\"8\" /><Nozzle X=\"8\" Y=\"0\" Z=\"0\" /></Nozzles>";
            double critical = 0.5 * Generate(sphere, 20, 0).MaxFlow;
            Model model = Generate(sphere, 20, critical);

            int warned = 0, flowing = 0;
            for (int y = 0; y < model.Vessel.pixels.Count; y++)
            {
                for (int x = 0; x < model.Vessel.pixels[y].Count; x++)
                {
                    Color colour = model.SprayPattern.Image.GetPixel(x, y);
                    if (model.Vessel.pixels[y][x].FlowDensity < critical)
                    {
                        // Red faded towards white.
                        Assert.True(colour.R == 255 && colour.G == colour.B);
                        warned += colour.B < 255 ? 1 : 0;
                    }
                    else
                    {
                        Assert.True(colour.B == 255 && colour.R == colour.G && colour.R < 255);
                        flowing++;
                    }
                }
            }
            Assert.True(warned > 0 && flowing > 0);
            // The legend's flow and warning bands meet at the critical density, half way down.
            Assert.Equal(0.5, Legend.Instance.Offset, 6);
        }

        [Fact]
        public void OutlineMarksTheEdgeOfTheSpray()
        {
            // A narrow cone from high up wets the floor almost evenly, up to a sharp edge.
            Model model = Generate("<Vessel Type=\"RECTANGULAR_AREA\" Dimensions=\"10 6 8\" /><Nozzles SprayAngle=\"0.5\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"0\" Z=\"2\" /></Nozzles>", 30, 0);
            SobelFilter filter = new SobelFilter(model.Vessel.pixels, Settings.GetSettings.Sensitivity);
            filter.ApplyGradFilter();

            List<List<CoordinatePixel>> pixels = model.Vessel.pixels;
            int marked = 0;
            for (int y = 1; y < pixels.Count - 1; y++)
            {
                for (int x = 1; x < pixels[y].Count - 1; x++)
                {
                    if (filter.Result.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
                    {
                        // A marked pixel has sprayed and unsprayed pixels round it.
                        IEnumerable<double> around = from j in Enumerable.Range(y - 1, 3)
                                                     from i in Enumerable.Range(x - 1, 3)
                                                     select pixels[j][i].FlowDensity;
                        Assert.Contains(0.0, around);
                        Assert.Contains(around, d => d > 0);
                        marked++;
                    }
                }
            }
            Assert.True(marked > 0);

            // The second-gradient filter marks the flat tops of the same edge.
            SobelFilter second = new SobelFilter(pixels, Settings.GetSettings.Sensitivity);
            second.ApplyFilter2();
            Assert.Contains(from y in Enumerable.Range(0, pixels.Count)
                            from x in Enumerable.Range(0, pixels[y].Count)
                            select second.Result.GetPixel(x, y).ToArgb(), c => c == Color.Black.ToArgb());
        }

        [Fact]
        public void ConesOfAFlatAreaReachTheFloorBelowTheNozzle()
        {
            // The floor lies at z = -4, 6 below the nozzle.
            Model model = Generate("<Vessel Type=\"RECTANGULAR_AREA\" Dimensions=\"10 6 8\" /><Nozzles SprayAngle=\"0.5\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"0\" Z=\"2\" /></Nozzles>", 10, 0);
            Assert.Equal(6, model.NozzleToVessel, 9);
            Assert.Equal(6, model.ConeCoverLength, 9);
        }

        [Fact]
        public void CheckSettingsRefusesANegativeCriticalDensity()
        {
            Generate("<Vessel Type=\"SPHERE\" Dimensions=\"10\" /><Nozzles SprayAngle=\"1.5708\" FlowRate=\"0.002\"><Nozzle X=\"0\" Y=\"0\" Z=\"8\" /></Nozzles>", 10, 0);
            Settings.GetSettings.CriticalFlowDensity = new FlowDensity(-0.0001);
            Assert.False(Settings.CheckSettings());
            Settings.GetSettings.CriticalFlowDensity = new FlowDensity(0);
            Assert.True(Settings.CheckSettings());
        }

        [Fact]
        public void QualityControlKeepsTheValueSetAndGivesItsQuality()
        {
            // 2^(3 (control + 1)) = 19.5 gives quality 19, whose own control value is lower.
            double control = Math.Log(19.5, 2.0) / 3 - 1.0;
            Settings.GetSettings.QualityControl = control;
            Assert.Equal(control, Settings.GetSettings.QualityControl);
            Assert.Equal(19, Settings.GetSettings.Quality);
        }
    }
}
