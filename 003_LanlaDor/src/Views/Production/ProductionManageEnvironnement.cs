using System;
using System.IO;
using System.IO.Packaging;
using LanlaDor.Error;
using LanlaDor.Views.Dialog.WizardSheet;

namespace LanlaDor.Views.Production
{
    /// <summary>
    /// A production environment image: every file of the production file-system folder
    /// (sequences, groups, record files...) packed in one file. Save writes the folder's files to
    /// the image, Open writes the image's files back into the folder (replacing those of the same
    /// name). An error is shown to the operator.
    /// </summary>
    public class ProductionManageEnvironnement
    {
        /// <summary>
        /// Without the leading dot.
        /// </summary>
        public const string FILE_EXTENTION = "prodenv";

        public enum eProductionManagementOperation
        {
            Open,
            Save
        }

        public ProductionManageEnvironnement()
        {
        }

        public bool ProcessShowDialog(eProductionManagementOperation eOperation, string strImagePath, string strFolder)
        {
            try
            {
                // Any operation other than Save opens.
                if (eOperation.Equals(eProductionManagementOperation.Save))
                {
                    return save(strImagePath, strFolder);
                }
                return open(strImagePath, strFolder);
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown to the operator; the caller gets false.
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new SyvoMex.Log.LogItem(ex));
                showError(string.Format("{0} : {1}", Properties.Resources.ProductionManageEnvironnement_SavingError, ex.Message));
                return false;
            }
        }

        /// <summary>
        /// Packs the files of the folder, sub-folders included; the image may not lie inside the
        /// folder it packs.
        /// </summary>
        public bool save(string strImagePath, string strFolder)
        {
            // One trailing separator, so "C:\prod" does not match "C:\production\a.prodenv" in the
            // test below, and Substring strips it from each file path.
            string strFullFolder = Path.GetFullPath(strFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string strFullImage = Path.GetFullPath(strImagePath);
            if (!Directory.Exists(strFullFolder))
            {
                showError(Properties.Resources.ProductionManageEnvironnement_SavingError);
                return false;
            }
            // An image inside the folder would be found by GetFiles while it is being written.
            if (strFullImage.StartsWith(strFullFolder, StringComparison.OrdinalIgnoreCase))
            {
                showError(Properties.Resources.ProductionManageEnvironnement_SavingPathContainFile);
                return false;
            }

            // Create replaces an existing image.
            using (Package package = Package.Open(strFullImage, FileMode.Create))
            {
                foreach (string strFile in Directory.GetFiles(strFullFolder, "*", SearchOption.AllDirectories))
                {
                    // E.g. "groups\a b.xml" for a file of the groups sub-folder.
                    string strRelative = strFile.Substring(strFullFolder.Length);
                    // Every part has the same binary content type.
                    PackagePart part = package.CreatePart(getPartUri(strRelative), System.Net.Mime.MediaTypeNames.Application.Octet, CompressionOption.Normal);
                    using (FileStream input = File.OpenRead(strFile))
                    using (Stream output = part.GetStream())
                    {
                        input.CopyTo(output);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the files of the image into the folder.
        /// </summary>
        public bool open(string strImagePath, string strFolder)
        {
            // Created if missing; files of the folder absent from the image are kept.
            Directory.CreateDirectory(strFolder);
            using (Package package = Package.Open(strImagePath, FileMode.Open, FileAccess.Read))
            {
                foreach (PackagePart part in package.GetParts())
                {
                    // Reverses getPartUri: "/groups/a%20b.xml" gives "groups\a b.xml".
                    string strRelative = Uri.UnescapeDataString(part.Uri.OriginalString.TrimStart('/')).Replace('/', Path.DirectorySeparatorChar);
                    string strTarget = Path.Combine(strFolder, strRelative);
                    // Sub-folders of the image are created as needed.
                    Directory.CreateDirectory(Path.GetDirectoryName(strTarget));
                    using (Stream input = part.GetStream(FileMode.Open, FileAccess.Read))
                    using (FileStream output = File.Create(strTarget))
                    {
                        input.CopyTo(output);
                    }
                }
            }
            return true;
        }

        private static Uri getPartUri(string strRelative)
        {
            // Each segment is escaped on its own so the separators stay "/" while spaces or "%" in
            // names are escaped: "groups\a b.xml" gives part "/groups/a%20b.xml".
            string[] segments = strRelative.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            for (int i = 0; i < segments.Length; i++)
            {
                segments[i] = Uri.EscapeDataString(segments[i]);
            }
            return PackUriHelper.CreatePartUri(new Uri(string.Join("/", segments), UriKind.Relative));
        }

        private static void showError(string strMessage)
        {
            BaseError error = new BaseError();
            error.StrErrorMessage = strMessage;
            // No owner window.
            WizardFactory.getInstance().getErrorDisplay(error, null).ShowDialog();
        }
    }
}
