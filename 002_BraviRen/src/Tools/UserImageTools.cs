using System;
using System.Drawing;
using System.IO;

namespace BraviRen.Tools
{
    /// <summary>
    /// Stores user avatars.
    /// </summary>
    public class UserImageTools
    {
        /// <summary>
        /// File name of a user's avatar in the user's folder.
        /// </summary>
        public static readonly string USER_AVATAR = "avatar.jpg";

        private const int I_AVATAR_SIZE = 200;
        private const int I_AVATAR_QUALITY = 90;

        /// <summary>
        /// Saves the picture file as the avatar at savePath; false when it cannot be read or
        /// written.
        /// </summary>
        public static bool saveAvatar(string strImagePath, string savePath)
        {
            try
            {
                using (Bitmap image = new Bitmap(strImagePath))
                {
                    return saveAvatar(image, savePath);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the picture as the avatar at savePath, resized to the avatar size; false when it
        /// cannot be written.
        /// </summary>
        public static bool saveAvatar(Bitmap image, string savePath)
        {
            try
            {
                new ImageHandler().Save(image, I_AVATAR_SIZE, I_AVATAR_SIZE, I_AVATAR_QUALITY, savePath);
                return File.Exists(savePath);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
