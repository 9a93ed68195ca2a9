/*
 * Loads images and icons by name from the product assembly's resource classes and form resource
 * files, through reflection and ResourceManager, and checks that each log event type exposes a
 * Bitmap.
 */
using System.Drawing;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class ResourcesTests
    {
        /// <summary>
        /// Any type of the product assembly can reach it; FileSizeConverter is used here.
        /// </summary>
        private static readonly Assembly Product = typeof(TigerSwLoadUtils.Converters.FileSizeConverter).Assembly;

        [Theory]
        [InlineData("TigerSwLoadUtils.Properties.Resources", "valid,invalid,unidentified,open,save,exit,wait_anim,wait_bg,DebugLogEventImage,ErrorLogEventImage,FatalLogEventImage,InfoLogEventImage,WarningLogEventImage")]
        [InlineData("DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Communication.Properties.Resources", "File,Folder")]
        public void ResourceClassesGiveTheirImages(string resourcesClass, string names)
        {
            var type = Product.GetType(resourcesClass, true);
            foreach (string name in names.Split(','))
            {
                // Resource properties may be internal, so non-public statics are searched too; a
                // missing name makes GetProperty return null and the call fails.
                var image = type.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
                // Besides being a Bitmap, each image must have a fully transparent top-left pixel.
                Assert.Equal(0, Assert.IsType<Bitmap>(image).GetPixel(0, 0).A);
            }
        }

        [Fact]
        public void EveryLogEventHasItsImage()
        {
            Assert.IsType<Bitmap>(new TigerSwLoadUtils.Logging.LogEvents.DebugLogEvent("x").Image);
            Assert.IsType<Bitmap>(new TigerSwLoadUtils.Logging.LogEvents.InfoLogEvent("x").Image);
            Assert.IsType<Bitmap>(new TigerSwLoadUtils.Logging.LogEvents.WarningLogEvent("x").Image);
            Assert.IsType<Bitmap>(new TigerSwLoadUtils.Logging.LogEvents.ErrorLogEvent("x").Image);
            Assert.IsType<Bitmap>(new TigerSwLoadUtils.Logging.LogEvents.FatalLogEvent("x").Image);
        }

        [Theory]
        [InlineData("AboutView", "pictureBox.Image", typeof(Bitmap))]
        [InlineData("DiagnosticsView", "$this.Icon", typeof(Icon))]
        [InlineData("OrderCodeView", "$this.Icon", typeof(Icon))]
        [InlineData("SelectIPForm", "$this.Icon", typeof(Icon))]
        [InlineData("SelectNICForm", "$this.Icon", typeof(Icon))]
        [InlineData("UpdateView", "$this.Icon", typeof(Icon))]
        [InlineData("WaitView", "$this.Icon", typeof(Icon))]
        public void FormResourcesLoadUnderTheFormsName(string form, string name, System.Type expected)
        {
            // The base name is the form's full type name, so each form's image or icon is read
            // from its own resource file.
            var resources = new System.Resources.ResourceManager("TigerSwLoadUtils.Forms." + form, Product);
            Assert.IsType(expected, resources.GetObject(name));
        }
    }
}
