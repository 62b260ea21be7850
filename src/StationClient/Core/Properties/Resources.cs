/*
 * Gives typed access to the program's embedded icon, bitmaps and blank templates. Each static
 * property passes its own resource name to GetObject on every read and casts the result. GetObject
 * asks the current ResourceManager first and falls back to the assembly's own one, so a
 * replacement manager needs to hold only the names it overrides. Culture is passed unchanged to
 * both lookups.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace StationClient.Core.Properties
{
    /// <summary>
    /// Картинки и шаблоны бланков (Resources.resx). The program may put its own ResourceManager in
    /// place; a name that manager lacks is read from these resources.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Bound to this assembly's compiled Resources table and readonly, so it stays the last
        /// place every lookup can try.
        /// </summary>
        private static readonly ResourceManager OwnResourceManager =
            new ResourceManager("StationClient.Core.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Until a replacement is assigned, both GetObject lookups use this one manager, so a
        /// missing name is tried twice and gives null.
        /// </summary>
        private static ResourceManager _resourceManager = OwnResourceManager;

        public static ResourceManager ResourceManager
        {
            get => _resourceManager;
            // Null is not stored: it restores the own manager, so _resourceManager is never null
            // and GetObject needs no check.
            set => _resourceManager = value ?? OwnResourceManager;
        }

        /// <summary>
        /// Null unless set; ResourceManager then looks up by the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A direct cast: a name found in neither manager gives null, which the cast lets through,
        /// while a resource of another type throws InvalidCastException.
        /// </summary>
        public static Icon ApplicationIco => (Icon)GetObject("ApplicationIco");

        public static Bitmap addfiles16 => (Bitmap)GetObject("addfiles16");

        public static Bitmap Arrow16 => (Bitmap)GetObject("Arrow16");

        public static Bitmap back_481 => (Bitmap)GetObject("back_481");

        public static Bitmap ball_green => (Bitmap)GetObject("ball_green");

        public static Bitmap ball_red => (Bitmap)GetObject("ball_red");

        public static Bitmap clip_16 => (Bitmap)GetObject("clip_16");

        public static Bitmap deleteActsJournals => (Bitmap)GetObject("deleteActsJournals");

        public static Bitmap deletefiles16 => (Bitmap)GetObject("deletefiles16");

        public static Bitmap deleteFiles3 => (Bitmap)GetObject("deleteFiles3");

        public static Bitmap DeleteOnService_16 => (Bitmap)GetObject("DeleteOnService_16");

        public static Bitmap empty_16 => (Bitmap)GetObject("empty_16");

        public static Bitmap Error => (Bitmap)GetObject("Error");

        public static Bitmap errorInfo => (Bitmap)GetObject("errorInfo");

        public static Bitmap info => (Bitmap)GetObject("info");

        public static Bitmap IsUploaded => (Bitmap)GetObject("IsUploaded");

        public static Bitmap OK216 => (Bitmap)GetObject("OK216");

        public static Bitmap Ok_24 => (Bitmap)GetObject("Ok_24");

        public static Bitmap pause16 => (Bitmap)GetObject("pause16");

        public static Bitmap pause2 => (Bitmap)GetObject("pause2");

        public static Bitmap play_circle2 => (Bitmap)GetObject("play_circle2");

        public static Bitmap redCross_24 => (Bitmap)GetObject("redCross_24");

        public static Bitmap reload_32 => (Bitmap)GetObject("reload_32");

        public static Bitmap UploadAnswers => (Bitmap)GetObject("UploadAnswers");

        public static Bitmap UploadAudio1 => (Bitmap)GetObject("UploadAudio1");

        public static Bitmap UploadBlanks => (Bitmap)GetObject("UploadBlanks");

        public static Bitmap UploadError => (Bitmap)GetObject("UploadError");

        public static Bitmap wait => (Bitmap)GetObject("wait");

        /// <summary>
        /// The template properties differ only in the resource name they request; nothing in this
        /// class chooses among them.
        /// </summary>
        public static byte[] AdditionalBlank => (byte[])GetObject("AdditionalBlank");

        public static byte[] AdditionalBlankAprobation => (byte[])GetObject("AdditionalBlankAprobation");

        public static byte[] AdditionalBlankAprobationChina => (byte[])GetObject("AdditionalBlankAprobationChina");

        public static byte[] AdditionalBlankAprobationPhys => (byte[])GetObject("AdditionalBlankAprobationPhys");

        public static byte[] AdditionalBlankPhys => (byte[])GetObject("AdditionalBlankPhys");

        public static byte[] AdditionalBlankProdChina => (byte[])GetObject("AdditionalBlankProdChina");

        public static byte[] AdditionalBlankTest => (byte[])GetObject("AdditionalBlankTest");

        public static byte[] AdditionalBlankTestChina => (byte[])GetObject("AdditionalBlankTestChina");

        public static byte[] AdditionalBlankTestPhys => (byte[])GetObject("AdditionalBlankTestPhys");

        private static object GetObject(string name)
        {
            // Only a null result sends the lookup on. With a replacement that holds just Error,
            // reading Error gives the replacement's bitmap while info comes from the own manager.
            // An exception from the replacement propagates and the own manager is not tried; for
            // example, MissingManifestResourceException when it has no resource set for the
            // culture.
            return _resourceManager.GetObject(name, Culture) ?? OwnResourceManager.GetObject(name, Culture);
        }
    }
}
