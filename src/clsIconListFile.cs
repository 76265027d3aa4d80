/*
 * Stores two sets of icons, one per icon type, in a single 1600×160 image file that may be
 * DES-encrypted. Each type owns an 80-pixel band holding one row of 16×16 icons, then two rows of
 * fifty 32×32 icons. Save decodes any existing file to a temporary copy, keeps the other type's
 * band, redraws its own band and writes the result back. Load decodes the same way and cuts the
 * requested icons out of its band. DecodeIconFile hands back a temporary file for the caller to
 * delete, and ConvertKeyBytes derives the DES key and IV from the key string.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

#endregion

// アイコンリストの読み書き(暗号化対応)
namespace f_footmark
{
    public class clsIconListFile
    {
        /// <summary>
        /// 100 small icons of 16 pixels fill the 1600-pixel width exactly, and each row of 50 large
        /// 32-pixel icons does the same.
        /// </summary>
        private const int ICON_LIST_MAX = 100;
        private const int ICONLIST_IMAGE_WIDTH = 1600;
        /// <summary>
        /// Two 80-pixel bands, one per icon type; each band is 16 pixels of small icons plus 2 × 32
        /// pixels of large ones.
        /// </summary>
        private const int ICONLIST_IMAGE_HEIGHT = 160;

        /// <summary>
        /// The icon type selects the band: folder group at y 0, favorite at y 80.
        /// </summary>
        public const int ICON_TYPE_FOLDER_GROUP = 0;
        public const int ICON_TYPE_FAVORITE = 1;

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static bool Save
            (int nIconType, string sFileName, string sCryptKey, Bitmap[] bitmapSmallList, Bitmap[] bitmapLargeList)
        {
            var sTempFileBitmap = "";
            var sTempFilePng = "";
            Bitmap imageBitmap = null;
            Bitmap imagePng = null;

            try
            {
                // An empty small-icon list returns success without touching the file.
                if (bitmapSmallList.Length <= 0)
                {
                    return true;
                }

                //一時ファイル名を取得
                sTempFilePng = Path.GetTempFileName();
                if (!File.Exists(sTempFilePng))
                {
                    return false;
                }

                // 1.4.4 ロードしてから追加に変更
                sTempFileBitmap = DecodeIconFile(sFileName, sCryptKey);

                // The existing file was decoded first so that the other icon type's band can be
                // carried over; a missing or undecodable file gives an empty path, and a blank
                // transparent canvas is used instead.
                if (sTempFileBitmap.Length == 0)
                {
                    imageBitmap = new Bitmap
                        (ICONLIST_IMAGE_WIDTH, ICONLIST_IMAGE_HEIGHT, PixelFormat.Format32bppArgb);
                }
                else
                {
                    imageBitmap = new Bitmap(sTempFileBitmap, true);
                }

                imagePng = new Bitmap
                    (ICONLIST_IMAGE_WIDTH, ICONLIST_IMAGE_HEIGHT, PixelFormat.Format32bppArgb);
                Graphics g = Graphics.FromImage(imagePng);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

//配置
                int nY = 0;
                // nY is the band being written and nKeepY the band copied unchanged from the old
                // image: for ICON_TYPE_FAVORITE they are 80 and 0, otherwise 0 and 80.
                int nTypeHeight = 80;
                int nKeepY = nTypeHeight;
                if (nIconType == ICON_TYPE_FAVORITE)
                {
                    nY = nTypeHeight;
                    nKeepY = 0;
                }
                // もう一方の種別の領域を引き継ぐ
                g.DrawImage
                    (imageBitmap, 0, nKeepY, new Rectangle(0, nKeepY, ICONLIST_IMAGE_WIDTH, nTypeHeight),
                     GraphicsUnit.Pixel);

                // At most ICON_LIST_MAX icons are drawn; bitmapLargeList is indexed with the same
                // positions, so it must hold at least as many entries as are drawn.
                int nCount = bitmapSmallList.Length;
                if (nCount > ICON_LIST_MAX)
                {
                    nCount = ICON_LIST_MAX;
                }
                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    // Example: index 73 puts its small icon at x 1168 and its large icon at x 736,
                    // y nY + 48, in the second large-icon row.
                    g.DrawImage(bitmapSmallList[nIndex], nIndex*16, nY);

                    g.DrawImage
                        (bitmapLargeList[nIndex], nIndex%50*32, nY + 16 + nIndex/50*32);
                }

                g.Flush();
                imagePng.Save(sTempFilePng);

                // The target folder is created when needed so that the write below does not fail
                // on a new path.
                if (!Directory.Exists(Path.GetDirectoryName(sFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(sFileName));
                }

                // With a key, the temporary image's bytes are read whole and written through a DES
                // encryptor to the target; without one, the temporary file is copied over the
                // target unchanged.
                if (sCryptKey.Length > 0)
                {
                    FileStream fsImg = new FileStream(sTempFilePng, FileMode.Open, FileAccess.Read);
                    byte[] byImage = new byte[fsImg.Length];
                    fsImg.Read(byImage, 0, byImage.Length);
                    fsImg.Close();

                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    // Key and IV are both derived from the same key string, so DecodeIconFile must
                    // derive them the same way to read the file back.
                    des.Key = ConvertKeyBytes(sCryptKey, des.Key.Length);
                    des.IV = ConvertKeyBytes(sCryptKey, des.IV.Length);
                    FileStream fsEncrypted = new FileStream(sFileName, FileMode.Create, FileAccess.Write);
                    ICryptoTransform encryptor = des.CreateEncryptor();
                    CryptoStream csEncrypted = new CryptoStream(fsEncrypted, encryptor, CryptoStreamMode.Write);
                    csEncrypted.Write(byImage, 0, byImage.Length);
                    csEncrypted.Close();
                    fsEncrypted.Close();
                }
                else
                {
                    File.Copy(sTempFilePng, sFileName, true);
                }

                return true;
            }
            catch (Exception)
            {
                new StackTrace();
                return false;
            }
            finally
            {
                try
                {
                    // The bitmaps are disposed before the temporary files are deleted, because a
                    // Bitmap loaded from a file keeps that file open until it is disposed.
                    if (imageBitmap != null)
                    {
                        imageBitmap.Dispose();
                        imageBitmap = null;
                    }
                    if (imagePng != null)
                    {
                        imagePng.Dispose();
                        imagePng = null;
                    }
                    // Both temporary files are removed whatever the outcome; a failure here is
                    // swallowed and does not change the returned value.
                    if (sTempFilePng.Length > 0 && System.IO.File.Exists(sTempFilePng))
                    {
                        System.IO.File.Delete(sTempFilePng);
                    }
                    if (sTempFileBitmap.Length > 0 && System.IO.File.Exists(sTempFileBitmap))
                    {
                        System.IO.File.Delete(sTempFileBitmap);
                    }
                }
                catch (Exception)
                {
                    new StackTrace();
                }
            }
        }

        public static bool Load
            (int nIconType, string sFileName, string sCryptKey, int nIconCount, ref Bitmap[] imageSmallList,
             ref Bitmap[] imageLargeList)
        {
            String sDecodeFile = "";
            ImageList imageExport = new ImageList();
            ImageList imageFavorite = new ImageList();
            Bitmap imageIconList = null;

            try
            {
                sDecodeFile = DecodeIconFile(sFileName, sCryptKey);

                if (sDecodeFile.Length == 0)
                {
                    imageIconList = new Bitmap
                        (ICONLIST_IMAGE_WIDTH, ICONLIST_IMAGE_HEIGHT, PixelFormat.Format32bppArgb);
                }
                else
                {
                    imageIconList = new Bitmap(sDecodeFile, true);
                }

                // Reads from the band of the requested type, mirroring the placement that Save
                // uses.
                int nY = 0;
                if (nIconType == ICON_TYPE_FAVORITE)
                {
                    nY = 80;
                }
                // A decoded image of the wrong width, or one too short to hold the band, is
                // rejected; a missing file gives a blank canvas, so every icon comes back fully
                // transparent.
                if (imageIconList.Width != ICONLIST_IMAGE_WIDTH || imageIconList.Height < nY + 80)
                {
                    return false;
                }

                // サイズ指定
                Array.Resize(ref imageSmallList, nIconCount);
                // Both caller arrays are resized to exactly nIconCount; Array.Resize creates the
                // array when the one passed is null.
                Array.Resize(ref imageLargeList, nIconCount);

                // 出力繰り返し
                Bitmap imageSmall = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
                Bitmap imageLarge = new Bitmap(32, 32, PixelFormat.Format32bppArgb);
                Graphics g1 = Graphics.FromImage(imageSmall);
                Graphics g2 = Graphics.FromImage(imageLarge);
                g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                Rectangle rect1 = new Rectangle(0, 0, 16, 16);
                Rectangle rect2 = new Rectangle(0, 0, 32, 32);
                for (int nCount = 0; nCount < nIconCount; nCount++)
                {
                    // One scratch bitmap per size is reused for every icon, so it is cleared to
                    // transparent first to keep the previous icon from showing through, and each
                    // result is cloned so that every list entry is an independent bitmap.
                    g1.Clear(Color.Transparent);
                    // Small icon n is cut from x n × 16; large icon n comes from column n % 50 and
                    // row n / 50 below the 16-pixel small row, the inverse of Save's placement.
                    g1.DrawImage(imageIconList, rect1, new Rectangle(nCount*16, nY, 16, 16), GraphicsUnit.Pixel);
                    imageSmallList[nCount] = (Bitmap) imageSmall.Clone();

                    g2.Clear(Color.Transparent);
                    g2.DrawImage
                        (imageIconList, rect2, new Rectangle(nCount%50*32, nY + 16 + nCount/50*32, 32, 32),
                         GraphicsUnit.Pixel);
                    imageLargeList[nCount] = (Bitmap) imageLarge.Clone();
                }
                if (imageSmall != null)
                {
                    imageSmall.Dispose();
                    imageSmall = null;
                }
                if (g1 != null)
                {
                    g1.Dispose();
                    g1 = null;
                }
                if (imageLarge != null)
                {
                    imageLarge.Dispose();
                    imageLarge = null;
                }
                if (g2 != null)
                {
                    g2.Dispose();
                    g2 = null;
                }

                return true;
            }
            catch (Exception)
            {
                new StackTrace();
                return false;
            }
            finally
            {
                try
                {
                    if (imageIconList != null)
                    {
                        imageIconList.Dispose();
                        imageIconList = null;
                    }
                    // The decoded temporary file is deleted only after imageIconList, which was
                    // loaded from it, has been disposed above.
                    if (sDecodeFile.Length > 0 && System.IO.File.Exists(sDecodeFile))
                    {
                        System.IO.File.Delete(sDecodeFile);
                    }
                    if (imageExport != null)
                    {
                        imageExport.Dispose();
                        imageExport = null;
                    }
                    if (imageFavorite != null)
                    {
                        imageFavorite.Dispose();
                        imageFavorite = null;
                    }
                }
                catch (Exception)
                {
                    new StackTrace();
                }
            }
        }

        /// <summary>
        /// Returns the path of a new temporary file holding the plain image, or an empty string
        /// when the source is missing, no temporary file could be made or decoding fails; the
        /// caller deletes the file.
        /// </summary>
        public static string DecodeIconFile(string sFileName, string sCryptKey)
        {
            string sOutFile = "";

            try
            {
                if (!File.Exists(sFileName))
                {
                    return "";
                }

                //一時ファイル名を取得
                sOutFile = Path.GetTempFileName();
                if (!File.Exists(sOutFile))
                {
                    return "";
                }

                if (sCryptKey.Length > 0)
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    des.Key = ConvertKeyBytes(sCryptKey, des.Key.Length);
                    des.IV = ConvertKeyBytes(sCryptKey, des.IV.Length);
                    FileStream fs = new FileStream(sFileName, FileMode.Open, FileAccess.Read);
                    ICryptoTransform decryptor = des.CreateDecryptor();
                    CryptoStream cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);
                    FileStream w = new FileStream(sOutFile, FileMode.Create, FileAccess.Write);
                    // Decrypted bytes are copied in 256-byte chunks until Read returns 0; the
                    // final write of zero bytes has no effect.
                    byte[] buffer = new byte[256];
                    int sz = 0;
                    do
                    {
                        sz = cs.Read(buffer, 0, buffer.Length);
                        w.Write(buffer, 0, sz);
                    } while (sz > 0);
                    cs.Close();
                    w.Close();
                    fs.Close();
                }
                else
                {
                    // Without a key the file is copied unchanged, so the caller can delete the
                    // result without touching the source.
                    File.Copy(sFileName, sOutFile, true);
                }

                return sOutFile;
            }
            catch (Exception)
            {
                new StackTrace();
                return "";
            }
        }

        /// <summary>
        /// バイトコード変換
        /// </summary>
        private static byte[] ConvertKeyBytes(string sCryptKey, int nSize)
        {
            try
            {
                // Takes the key's UTF-8 bytes, keeping the first nSize and padding with zeros. For
                // an 8-byte DES key, a 3-byte string gives those 3 bytes then 5 zeros, and a
                // 10-byte string loses its last 2.
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                byte[] orgBytes = enc.GetBytes(sCryptKey);

                //target配列を用意する
                byte[] retBytes = new byte[nSize];
                for (int n = 0; n < retBytes.Length; n++)
                {
                    if (n < orgBytes.Length)
                    {
                        retBytes[n] = orgBytes[n];
                    }
                    else
                    {
                        retBytes[n] = 0;
                    }
                }
                return retBytes;
            }
            catch (Exception)
            {
                new StackTrace();
                return null;
            }
        }
    }
}
