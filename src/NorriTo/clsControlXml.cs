/*
 * Saves an object's fields to an XML file, optionally DES-encrypted, and loads such a file back
 * into an object of the same shape; it can also reset or deep-copy objects. Saving walks the type
 * by reflection: nested types become elements with one child per declared field, arrays hold one
 * same-named child per item plus an ARRAY count, other values become text, and each element
 * carries its type's full name in TYPE. Loading flattens every element into an XmlValueList array
 * with depth and parent index, then walks the target type looking entries up by name, depth, type
 * and parent from the static cursor nXvlPos, reset per load.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.IO;
using System.Resources;
using System.Windows;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace NorriTo
{
    class clsControlXml
    {
        /* ---------------------------------------------------------------- */
        private static bool ConvTypeValue(System.Type tArgType, string sSetValue, ref object objArgValue)
        {
            // Parses sSetValue into a value of tArgType stored in objArgValue; returns false when
            // the type is not one ConvTypeValueSub handles or the text cannot be parsed, and
            // objArgValue is then left as passed in.
            try
            {
                return ConvTypeValueSub(false, tArgType, sSetValue, ref objArgValue);
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（値変換設定で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // 値の変換で例外エラーが出た
            }
        }
        /* ---------------------------------------------------------------- */
        private static bool InitTypeValue(System.Type tArgType, ref object objArgValue)
        {
            // Sets objArgValue to the reset value for tArgType: false, '\0', zero for numeric
            // types, "" for String and null for DateTime; any type outside that list yields false,
            // which makes InitStruct fail.
            try
            {
                return ConvTypeValueSub(true, tArgType, "", ref objArgValue);
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（値初期化で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // 値の初期化で例外エラーが出た
            }
        }
        /* ---------------------------------------------------------------- */
        private static bool ConvTypeValueSub(bool bInitFlag, System.Type tArgType, string sSetValue, ref object objArgValue)
        {
            // Shared body of ConvTypeValue and InitTypeValue: bInitFlag picks the reset value,
            // otherwise sSetValue is parsed with the Convert method of the same type under the
            // current culture. The switch keys on the type's short Name, so only these built-in
            // types are handled and every other type falls to default and returns false. A null
            // tArgType throws inside the try and also ends in false.
            try
            {
                switch (tArgType.UnderlyingSystemType.Name)
                {
                    case "Boolean":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Boolean)false;
                        }
                        else
                        {
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case,
                            // with surrounding white space; "1" throws FormatException and ends in
                            // false.
                            objArgValue = (Boolean)Convert.ToBoolean(sSetValue);
                        }
                        break;

                    case "Char":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Char)'\0';
                        }
                        else
                        {
                            // Convert.ToChar needs a string of exactly one character; "" or "ab"
                            // throws FormatException, which the catch turns into false.
                            objArgValue = (Char)Convert.ToChar(sSetValue);
                        }
                        break;

                    case "SByte":
                        if (bInitFlag == true)
                        {
                            objArgValue = (SByte)0;
                        }
                        else
                        {
                            objArgValue = (SByte)Convert.ToSByte(sSetValue);
                        }
                        break;

                    case "Byte":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Byte)0;
                        }
                        else
                        {
                            // Out-of-range text throws OverflowException, caught below: "300"
                            // fails for Byte, as does "-1" for any unsigned type.
                            objArgValue = (Byte)Convert.ToByte(sSetValue);
                        }
                        break;

                    case "Int16":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Int16)0;
                        }
                        else
                        {
                            objArgValue = (Int16)Convert.ToInt16(sSetValue);
                        }
                        break;

                    case "Int32":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Int32)0;
                        }
                        else
                        {
                            // Leading and trailing white space is accepted, but
                            // Convert.ToInt32("") throws FormatException, so an element with no
                            // text fails here.
                            objArgValue = (Int32)Convert.ToInt32(sSetValue);
                        }
                        break;

                    case "Int64":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Int64)0;
                        }
                        else
                        {
                            objArgValue = (Int64)Convert.ToInt64(sSetValue);
                        }
                        break;

                    case "UInt16":
                        if (bInitFlag == true)
                        {
                            objArgValue = (UInt16)0;
                        }
                        else
                        {
                            objArgValue = (UInt16)Convert.ToUInt16(sSetValue);
                        }
                        break;

                    case "UInt32":
                        if (bInitFlag == true)
                        {
                            objArgValue = (UInt32)0;
                        }
                        else
                        {
                            objArgValue = (UInt32)Convert.ToUInt32(sSetValue);
                        }
                        break;

                    case "UInt64":
                        if (bInitFlag == true)
                        {
                            objArgValue = (UInt64)0;
                        }
                        else
                        {
                            objArgValue = (UInt64)Convert.ToUInt64(sSetValue);
                        }
                        break;

                    case "Single":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Single)0;
                        }
                        else
                        {
                            // Parsing follows the current culture's number format, as does the
                            // ToString call that writes these values in SaveXmlStructValue.
                            objArgValue = (Single)Convert.ToSingle(sSetValue);
                        }
                        break;

                    case "Double":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Double)0;
                        }
                        else
                        {
                            objArgValue = (Double)Convert.ToDouble(sSetValue);
                        }
                        break;

                    case "Decimal":
                        if (bInitFlag == true)
                        {
                            objArgValue = (Decimal)0;
                        }
                        else
                        {
                            objArgValue = (Decimal)Convert.ToDecimal(sSetValue);
                        }
                        break;

                    case "DateTime":
                        if (bInitFlag == true)
                        {
                            // DateTime is the one type reset to null rather than a typed default.
                            objArgValue = null;
                        }
                        else
                        {
                            DateTime dateArgValue;

                            // TryParse means an unreadable date is not an error here: objArgValue
                            // becomes null and the method still returns true. Text written by
                            // SaveXmlStructValue in yyyy/MM/dd HH:mm:ss form is parsed under the
                            // current culture.
                            if (DateTime.TryParse(sSetValue, out dateArgValue))
                            {
                                objArgValue = dateArgValue;
                            }
                            else
                            {
                                objArgValue = null;
                            }
                        }
                        break;

                    case "String":
                        if (bInitFlag == true)
                        {
                            objArgValue = "";
                        }
                        else
                        {
                            // The text is stored as is, including "" for an element that had no
                            // text node.
                            objArgValue = (String)Convert.ToString(sSetValue);
                        }
                        break;

                    default:
                        // objArgValue is left untouched on this path.
                        return false;   // 対象外
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（値変換処理で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // 値の変換で例外エラーが出た
            }
            return true;
        }
        /* ---------------------------------------------------------------- */
        private static int nXvlPos = 0;
        /// <summary>
        /// One flattened XML element, in document order: sName is its local name, nDepth the reader
        /// depth with the root at 0, sType its TYPE attribute, nArray its ARRAY count or 0, sValue
        /// its text or "", nParentIndex the index of its parent entry, and bLoad marks an entry
        /// already matched during a load.
        /// </summary>
        [Serializable()]
        private struct XmlValueList
        {
            public string sName;
            public Int32 nDepth;
            public string sType;
            public Int32 nArray;
            public string sValue;
            /// <summary>
            /// The root entry and every depth-1 entry get 0, which is the root's own index.
            /// </summary>
            public Int32 nParentIndex;
            /// <summary>
            /// Set the first time LoadXmlStructValue matches the entry; a second match counts as a
            /// duplicate.
            /// </summary>
            public bool bLoad;
        }
        /* ---------------------------------------------------------------- */
        public static bool LoadXmlStruct(string sXmlFileName, bool bErrorAbort, ref object objArgStruct, string sCryptKey,bool bDecode)
        {
            // Fills objArgStruct from the file; it must already hold an object of the target type,
            // because its runtime type drives the walk. bErrorAbort turns duplicate entries and
            // failed conversions into a false return, otherwise they are tolerated, and bDecode
            // must match the bEncode used when saving. Returns true only when the root element was
            // found and loaded. sTempXmlFile is declared outside the try so the finally block can
            // delete the decrypted copy on every exit path.
            string sTempXmlFile = "";
            try
            {
                WriteDebugLog("読込ファイルパス取得開始 ---------------------------------------------------------");

                // Names without a folder resolve against the application's startup folder and get
                // .xml when they have no extension; see GetXmlFilePath.
                string sFileNameSub = GetXmlFilePath(sXmlFileName);
                if (sFileNameSub == null)
                {
                    WriteDebugLog("エラー（読込ファイルパスの取得に失敗しました）");
                    return false;
                }
                WriteDebugLog("読込ファイルパス:" + sFileNameSub);

                if (System.IO.File.Exists(sFileNameSub) == false)
                {
                    WriteDebugLog("エラー（読込ファイルが存在しません）");
                    return false;
                }
                WriteDebugLog("読込ファイル存在チェック:OK");
                WriteDebugLog("読込ファイルの復号化開始");

                // Decrypts the whole file into a temp file, which then stands in for the original
                // so the XML reader below never sees ciphertext. Key and IV come from the key
                // string via ConvertKeyBytes exactly as SaveXmlStruct derives them, so only the
                // key string used for saving reads the file back.
                if (sCryptKey.Length > 0)
                {
                    WriteDebugLog("復号化キーを生成開始");
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    // des.Key.Length is the provider's default key size, 8 bytes for DES, so the
                    // key string is cut or zero-padded to that length.
                    des.Key = ConvertKeyBytes(sCryptKey, des.Key.Length);
                    des.IV = ConvertKeyBytes(sCryptKey, des.IV.Length);
                    WriteDebugLog("復号化キーを生成:OK");

                    WriteDebugLog("ファイル読込開始");
                    FileStream fileIn = new FileStream(sFileNameSub, FileMode.Open, FileAccess.Read);
                    ICryptoTransform desdecrypt = des.CreateDecryptor();
                    CryptoStream cryptStreamDecode = new CryptoStream(fileIn, desdecrypt, CryptoStreamMode.Read);
                    WriteDebugLog("ファイル読込:OK");

                    sTempXmlFile = System.IO.Path.GetTempFileName();
                    WriteDebugLog("復号用ファイル:" + sTempXmlFile);

                    FileStream fileOut = new FileStream(sTempXmlFile, FileMode.Create, FileAccess.Write);
                    byte[] bytesIn = new byte[256];
                    int read;
                    // Copies in 256-byte chunks until Read returns 0; a wrong key usually fails
                    // here with a CryptographicException over bad padding, which the outer catch
                    // turns into false.
                    while ((read = cryptStreamDecode.Read(bytesIn, 0, bytesIn.Length)) > 0)
                    {
                        fileOut.Write(bytesIn, 0, read);
                    }
                    cryptStreamDecode.Close();
                    fileOut.Close();
                    fileIn.Close();

                    // From here on the load reads the decrypted copy; sTempXmlFile still names it
                    // for deletion in finally.
                    sFileNameSub = sTempXmlFile;

                }

                WriteDebugLog("読込ファイルの復号化:OK");

                WriteDebugLog("ファイルを開きます");

                XmlTextReader reader = new XmlTextReader(sFileNameSub);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                reader.XmlResolver = null;



                WriteDebugLog("一時保存領域に格納します");

                int nReadPos = 0;
                // Starts with room for 10 entries and doubles when full, then is trimmed to the
                // exact count after reading.
                XmlValueList[] xvlArg = new XmlValueList[10];
                
                while (reader.Read())
                {

                    // Each element start becomes one entry in document order; end tags, comments
                    // and whitespace nodes add nothing.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // DecodeName undoes the _xHHHH_ escapes that SaveXmlStructValue writes
                        // when bEncode is set, e.g. "a_x0020_b" back to "a b".
                        if (bDecode == true)
                        {
                            xvlArg[nReadPos].sName = System.Xml.XmlConvert.DecodeName(reader.LocalName.ToString());
                            xvlArg[nReadPos].sType = System.Xml.XmlConvert.DecodeName(reader.GetAttribute("TYPE"));                            
                        }
                        else
                        {
                            xvlArg[nReadPos].sName = reader.LocalName.ToString();
                            xvlArg[nReadPos].sType = reader.GetAttribute("TYPE");
                        }

                        // XmlReader depth puts the root at 0 and its direct children at 1; the
                        // parent pass below relies on this.
                        xvlArg[nReadPos].nDepth = reader.Depth;
                        xvlArg[nReadPos].sValue = "";
                        xvlArg[nReadPos].nParentIndex = 0;
                        xvlArg[nReadPos].bLoad = false;

                        // Only array elements carry ARRAY; int.Parse throws on a non-number,
                        // ending the load through the outer catch.
                        if (reader.GetAttribute("ARRAY") != null)
                        {
                            if (bDecode == true)
                            {
                                xvlArg[nReadPos].nArray = int.Parse(System.Xml.XmlConvert.DecodeName(reader.GetAttribute("ARRAY").ToString()));
                            }
                            else
                            {
                                xvlArg[nReadPos].nArray = int.Parse(reader.GetAttribute("ARRAY").ToString());
                            }
                            
                        }
                        else
                        {
                            xvlArg[nReadPos].nArray = 0;
                        }

                        nReadPos = nReadPos + 1;

                        // Checked after the increment so a free slot always exists for the next
                        // element: with 10 slots, storing the 10th element makes nReadPos 10 and
                        // grows the array to 20.
                        if (xvlArg.Length <= nReadPos)
                        {
                            Array.Resize(ref xvlArg, xvlArg.Length * 2);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        // Text goes to the most recently stored entry, which for the simple leaf
                        // elements SaveXmlStructValue writes is the element that encloses it.
                        if (nReadPos > 0)
                        {
                            if (bDecode == true)
                            {
                                xvlArg[nReadPos - 1].sValue = System.Xml.XmlConvert.DecodeName(reader.Value);
                            }
                            else
                            {
                                xvlArg[nReadPos - 1].sValue = reader.Value ;
                            }
                        }
                    }
                }

                WriteDebugLog("一時保存領域に格納:OK 格納領域数=" + nReadPos.ToString());

                // Trims the unused slots so xvlArg.Length equals the number of elements, which
                // GetXmlValueListIndex uses as its bound.
                Array.Resize(ref xvlArg, nReadPos);



                WriteDebugLog("読込ファイルを閉じます");

                reader.Close();



                WriteDebugLog("親インデックスを設定します");

                // Scans back from each entry: the first earlier entry one level shallower is its
                // parent, while an earlier entry at the same depth is a sibling whose parent is
                // copied; deeper entries belong to earlier siblings and are passed over. With
                // entries ROOT(0) A(1) B(2) C(3) D(2), D at index 4 skips C, meets B at its own
                // depth and takes B's parent, index 1.
                for (int i = 0; i < nReadPos; i++)
                {
                    if (xvlArg[i].nDepth <= 1)
                    {
                        xvlArg[i].nParentIndex = 0;
                    }
                    else
                    {
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (xvlArg[i].nDepth == xvlArg[j].nDepth + 1)
                            {
                                xvlArg[i].nParentIndex = j;
                                break;
                            }
                            else if (xvlArg[i].nDepth == xvlArg[j].nDepth)
                            {
                                xvlArg[i].nParentIndex = xvlArg[j].nParentIndex;
                                break;
                            }
                        }
                    }                    
                }

                WriteDebugLog("親インデックスの設定:OK");

                // Resets the shared search cursor so this load's lookups start at the first entry,
                // whatever a previous load left there.
                nXvlPos = 0;

                // The root is looked up as ROOT_NAME at depth 0 with parent 0, matching what
                // SaveXmlStruct writes; objArgStruct must be non-null here, since its GetType
                // supplies the type to walk.
                if (LoadXmlStructValue(ref xvlArg, bErrorAbort, objArgStruct.GetType(), "ROOT_NAME", 0, 0, ref objArgStruct) == false)
                {
                    return false;
                }

                // LoadXmlStructValue reports a missing entry by nulling its target and returning
                // true, so a file without a matching root ends here as false.
                if (objArgStruct == null)
                {
                    WriteDebugLog("エラー（読込対象が存在しません）");
                    return false;
                }

                WriteDebugLog("読込は正常終了しました。 ---------------------------------------------------------");
                return true;
            }
            catch (Exception e)
            {

                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（ファイル読込で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // ファイル読込み処理が例外エラー
            }
            finally
            {
                // Deletes the decrypted temp copy whether the load succeeded, failed or threw;
                // plain-text loads never set sTempXmlFile and skip this.
                try
                {
                    if(sTempXmlFile.Length > 0)
                    {
                        if(System.IO.File.Exists(sTempXmlFile))
                        {
                            System.IO.File.Delete(sTempXmlFile);
                        }
                    }
                }
                catch (Exception e)
                {
                    WriteDebugLog("エラー（finally処理中に例外エラーが発生しました） : " + e.Message.ToString());
                    StackTrace st = new StackTrace();
                }
            }
        }
        /* ---------------------------------------------------------------- */
        private static bool LoadXmlStructValue(ref XmlValueList[] xvl,bool bErrorAbort, System.Type tArgStruct, string sName, Int32 nDepth, Int32 nParentIndex, ref object objArgStruct)
        {
            // Loads one element into objArgStruct and recurses into its fields or items, choosing
            // the branch from tArgStruct: nested types field by field, arrays item by item,
            // anything else as a converted scalar. A missing element is not an error: objArgStruct
            // is set to null and true returned, leaving the caller to keep its own value.
            try
            {
                // The match includes tArgStruct.FullName, so an entry whose TYPE names a different
                // type counts as missing rather than failing.
                Int32 nIndex = GetXmlValueListIndex(xvl, sName, nDepth, tArgStruct.FullName, nParentIndex);

                WriteDebugLog("構造体[" + sName + "]を取得します");

                if (nIndex >= 0)
                {
                    // A second match of the same entry is a duplicate; with bErrorAbort off it is
                    // simply loaded again.
                    if (xvl[nIndex].bLoad == true)
                    {
                        if (bErrorAbort == true)
                        {
                            WriteDebugLog("エラー（多重登録が発生しました）");
                            return false;
                        }
                    }
                    else
                    {
                        xvl[nIndex].bLoad = true;
                    }
                    // Moves the shared cursor to this entry; the callers' per-field increments
                    // then point it at the entry expected next.
                    nXvlPos = nIndex;
                }
                else
                {
                    WriteDebugLog("[" + sName + "]の値がファイルに存在しません");
                    objArgStruct = null;
                    return true;
                }

                // Only types declared inside another type are treated as records; a top-level
                // class or struct goes to the scalar branch and fails there unless it is one of
                // the built-in types ConvTypeValueSub knows.
                if (tArgStruct.IsNested == true)
                {
                    string sChild = xvl[nIndex].sType;
                    // A null target is built from the TYPE name; Type.GetType with a bare full
                    // name finds only types in the calling assembly or mscorlib, and a null result
                    // makes CreateInstance throw.
                    if (objArgStruct == null)
                    {
                        object child1 = Activator.CreateInstance(Type.GetType(sChild));
                        objArgStruct = child1;
                        tArgStruct = objArgStruct.GetType();
                    }

                    // The same GetFields call SaveXmlStructValue uses, so fields are visited in
                    // the order they were written and are normally found just after the cursor.
                    FieldInfo[] fi = tArgStruct.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    for (int i = 0; i < fi.Length; i++)
                    {
                        // Advances the cursor by one per field as a search start; a field that
                        // fails to load undoes this below.
                        nXvlPos = nXvlPos + 1;

                        object child;
                        // Each field gets a placeholder that is passed into the recursion and
                        // stored only if it comes back non-null: a one-character string holding
                        // '\0', a zero-length array so nothing is copied from it, or a default
                        // instance, which for a class needs a parameterless constructor.
                        if(fi[i].FieldType.ToString().Equals("System.String"))
                        {
                            char[] ch = new char[1];
                            ch[0] = '\0';
                            child = Activator.CreateInstance(fi[i].FieldType,ch);
                        }
                        else if(fi[i].FieldType.IsArray== true)
                        {
                            child = Array.CreateInstance(fi[i].FieldType, 0);
                        }
                        else
                        {
                            child = Activator.CreateInstance(fi[i].FieldType);
                        }

                        bool bErrOk = false;

                        // The child is searched one level deeper, with this entry as parent and
                        // the field's own name as element name.
                        if (LoadXmlStructValue(ref xvl, bErrorAbort, fi[i].FieldType,fi[i].Name, nDepth+1, nIndex,ref child) == false)
                        {
                            if (bErrorAbort == true)
                            {
                                WriteDebugLog("エラー（構造体に不正がありました）");
                                return false;
                            }
                            else
                            {
                                bErrOk = true;
                            }
                        }

                        if ( (bErrOk == false) && (child != null) )
                        {
                            // On a boxed struct, FieldInfo.SetValue changes the box held in
                            // objArgStruct, which is how the caller's ref object sees the update.
                            fi[i].SetValue(objArgStruct, child);
                        }
                        else
                        {
                            // A failed or missing field puts the cursor back, and the field keeps
                            // whatever value the target already had.
                            nXvlPos = nXvlPos - 1;
                        }

                    }
                }
                else if (tArgStruct.IsArray == true)
                {
                    // TYPE holds the array's full name, e.g. "System.Int32[]"; removing the
                    // brackets gives "System.Int32" for the element type, and nArray gives the
                    // length read from ARRAY, 0 when it was absent.
                    string sChild = xvl[nIndex].sType;            // 配列の型取得
                    sChild = sChild.Replace("[", "");
                    sChild = sChild.Replace("]", "");
                    Array afi = Array.CreateInstance(Type.GetType(sChild), xvl[nIndex].nArray);

                    // String arrays start filled with "" so no slot is left null before loading.
                    if (sChild.Equals("System.String") == true)
                    {
                        for (int i = 0; i < xvl[nIndex].nArray; i++)
                        {
                            afi.SetValue("", i);
                        }
                    }

                    // Existing items of the passed-in array are copied over first, up to the
                    // shorter length: a current length of 5 with ARRAY 3 copies 3, a current
                    // length of 2 copies 2 and leaves the third at its default.
                    Array afiSub = (Array)objArgStruct;
                    int nSubLeng = afiSub.Length;
                    if (nSubLeng > afi.Length)
                    {
                        nSubLeng = afi.Length;
                    }

                    for (int i = 0; i < nSubLeng; i++)
                    {
                        afi.SetValue(afiSub.GetValue(i), i);
                    }

                    bool bBreak = false;

                    for (int i = 0; i < afi.Length;i++ )
                    {
                        nXvlPos = nXvlPos + 1;

                        object child = afi.GetValue(i);

                        // Every item is looked up under the array's own element name, since
                        // SaveXmlStructValue writes items with that name, one level deeper and
                        // with the array entry as parent; an existing item's runtime type is used,
                        // else the element type.
                        if (LoadXmlStructValue(ref xvl,bErrorAbort, (child != null) ? child.GetType() : afi.GetType().GetElementType(), sName, nDepth + 1, nIndex, ref child) == false)
                        {
                            if (bErrorAbort == true)
                            {
                                WriteDebugLog("エラー（配列の更新でエラーが発生しました）");
                                return false;
                            }
                            else
                            {
                                // Without bErrorAbort a failed item stops the loop and the
                                // original array is kept rather than a partly filled one.
                                bBreak = true;
                                break;
                            }
                        }
                        else
                        {
                            // The loaded item replaces the copied or default one at position i.
                            afi.SetValue(child, i);
                        }
                    }
                    
                    if (bBreak == false)
                    {
                        objArgStruct = afi;
                    }

                }
                else
                {
                        object child = null;

                        // The type comes from the entry's TYPE attribute, not from tArgStruct;
                        // both name the same type because GetXmlValueListIndex matched on it.
                        if (ConvTypeValue(Type.GetType(xvl[nIndex].sType), xvl[nIndex].sValue, ref child) == false)
                        {
                            // Without bErrorAbort a failed conversion is passed over: objArgStruct
                            // keeps its placeholder and true is returned.
                            if (bErrorAbort == true)
                            {

                                WriteDebugLog("エラー（値(文字型)の変換に失敗しました）");
                                return false;
                            }
                        }
                        else
                        {
                            objArgStruct = child;
                        }
                }

                WriteDebugLog("構造体[" + sName + "]取得:OK");
                return true;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（値の反映で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // ファイル読込処理時の組み込み値の反映処理が例外
            }
        }
        /* ---------------------------------------------------------------- */
        private static int GetXmlValueListIndex(XmlValueList[] xvl, string sName, Int32 nDepth, string sType, Int32 nParentIndex)
        {
            // Finds the entry for sName at nDepth under parent nParentIndex with TYPE sType,
            // looking forward from nXvlPos first and then backward, and returns -1 when none
            // matches. The forward scan stops at the first shallower entry, which ends the current
            // parent's children; the backward scan stops at the first deeper entry.
            try
            {
                Int32 nIndex = -1;
                for (int i = nXvlPos; i < xvl.Length; i++)
                {
                    if (xvl[i].nDepth < nDepth)
                    {
                        break;
                    }

                    // An entry with the same name and depth but no TYPE attribute has a null
                    // sType, so Equals throws and the catch below returns -1.
                    if ((xvl[i].sName.Equals(sName) == true) &&
                        (xvl[i].nDepth == nDepth) &&
                        (xvl[i].sType.Equals(sType) == true) &&
                        (xvl[i].nParentIndex == nParentIndex) )
                    {
                        nIndex = i;
                        break;
                    }
                }

                // The backward scan starts just before the cursor, and only when that index lies
                // inside the list: per-field increments can push nXvlPos to 6 in a 5-entry list,
                // where no backward scan is done. With nXvlPos 0 it starts at -1 and checks
                // nothing.
                if ((nIndex == -1) && (nXvlPos - 1 < xvl.Length))
                {
                    for (int i = nXvlPos - 1; i >= 0; i--)
                    {
                        if (xvl[i].nDepth > nDepth)
                        {
                            break;
                        }

                        if ((xvl[i].sName.Equals(sName) == true) &&
                            (xvl[i].nDepth == nDepth) &&
                            (xvl[i].sType.Equals(sType) == true) &&
                            (xvl[i].nParentIndex == nParentIndex) )
                        {
                            nIndex = i;
                            break;
                        }
                    }
                }

                return nIndex;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（構造体の検索で例外エラーが発生しました） : " + e.Message.ToString());
                return -1;  // 構造体検索時で例外エラーが出た
            }
        }

        /* ---------------------------------------------------------------- */
        public static object DeepClone(object objSource)
        {
            // Copies objSource by serializing it with BinaryFormatter into memory and reading it
            // back, so every object in the graph must be marked serializable; any failure returns
            // null.
            try
            {
                object objClone = null;
                using (MemoryStream msSource = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Serialize(msSource, objSource);
                    // Rewinds the stream so Deserialize reads from the start of what was just
                    // written.
                    msSource.Position = 0;
                    objClone = bf.Deserialize(msSource);
                }
                return objClone;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（ディープコピー作成で例外エラーが発生しました） : " + e.Message.ToString());
                return null;    // ディープコピーで例外エラーが出た
            }
        }
        /* ---------------------------------------------------------------- */
        private static string GetXmlFilePath(string sXmlFileName)
        {
            // Turns a file name into the path used for saving and loading: a name without a folder
            // goes into the application's startup folder, and a missing extension becomes .xml.
            // "conf" becomes StartupPath plus separator plus "conf.xml", while "data\set.dat"
            // keeps its folder and extension. Returns null for a null or empty name, a name
            // without a title, or any exception.
            try
            {
                WriteDebugLog("ファイルパス作成開始 指定ファイル名:" + sXmlFileName);

                string sReturn = null;

                //指定値チェック
                if (sXmlFileName == null)
                {
                    WriteDebugLog("エラー（指定されたファイル名がnull）");
                    return null;		// 指定されたファイル名がnull
                }
                if (sXmlFileName.Length == 0)
                {
                    WriteDebugLog("エラー（ファイル名が0バイト）");
                    return null;		// 指定されたファイル名のバイト数が0
                }

                // ファイル名から　フォルダパスを取得
                string sFilePath = System.IO.Path.GetDirectoryName(sXmlFileName);
                // Path.GetDirectoryName returns null for a root such as C:\, so Length throws and
                // the catch yields null.
                if (sFilePath.Length <= 0)      // ファイルパスが含まれていなかった場合の処理
                {
                    sFilePath = System.Windows.Forms.Application.StartupPath;
                }

                // ファイル名から　ファイル名(拡張子を除く)を取得
                string sFileName = System.IO.Path.GetFileNameWithoutExtension(sXmlFileName);
                // A name such as ".xml" has an empty title and is rejected.
                if (sFileName.Length <= 0)
                {
                    WriteDebugLog("エラー（ファイル名のタイトル取得に失敗）");
                    return null;		// ファイル名(拡張子を除く)が取得できない
                }

                // ファイル名から　拡張子を取得
                string sFileExt = System.IO.Path.GetExtension(sXmlFileName);
                if (sFileExt.Length <= 0)
                {
                    // 拡張子がファイル名に含まれていなかった場合
                    sFileExt = ".xml";
                }

                //「 フォルダパス + ファイル名(拡張子を除く) + 拡張子 」で　ファイル名を生成
                sReturn = sFilePath + System.IO.Path.DirectorySeparatorChar + sFileName + sFileExt;

                WriteDebugLog("ファイルパス作成完了:" + sReturn);

                return sReturn;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（ファイルパス作成で例外エラーが発生しました） : " + e.Message.ToString());
                return null;    // パスの作成中に例外エラーが出た
            }
        }
        /* ---------------------------------------------------------------- */
        public static bool InitStruct(ref object objArgStruct, System.Type tArgStruct)
        {
            // Resets every value in objArgStruct in place to the defaults of InitTypeValue,
            // recursing through nested-type fields and array items. Nested and array fields are
            // written back after their contents are reset; other fields are reset only when
            // non-null. Returns false at the first value it cannot reset, such as one whose type
            // InitTypeValue does not list.
            try
            {
                WriteDebugLog("構造体の初期化開始");
                if (tArgStruct.IsNested)
                {
                    FieldInfo[] fi = tArgStruct.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                    for (int i = 0; i < fi.Length; i++)
                    {
                        if (fi[i].FieldType.IsNested)               // ネストした構造体の場合
                        {
                            object child = fi[i].GetValue(objArgStruct);

                            if (InitStruct(ref child, fi[i].FieldType) == true)
                            {
                                // Writing the reset child back is needed for struct fields, since
                                // GetValue returns a boxed copy.
                                fi[i].SetValue(objArgStruct, child);
                            }
                            else
                            {
                                WriteDebugLog("エラー（初期化失敗）");
                                return false;   // 構造体の初期化で失敗した
                            }
                        }
                        else if (fi[i].FieldType.IsArray == true)   // 配列の場合
                        {
                            Array afi = (Array)fi[i].GetValue(objArgStruct);
                            if (afi != null)
                            {
                                for (int j = 0; j < afi.Length; j++)
                                {
                                    object child = afi.GetValue(j);
                                    // Items are reset by their runtime type; a null item makes
                                    // GetType throw, and the catch turns that into false.
                                    if (InitStruct(ref child, child.GetType()) == true)
                                    {
                                        afi.SetValue(child, j);
                                    }
                                    else
                                    {
                                        WriteDebugLog("エラー（配列初期化失敗）");
                                        return false;   // 配列の初期化で失敗した
                                    }
                                }
                                fi[i].SetValue(objArgStruct, afi);
                            }
                        }
                        else
                        {
                            object child = fi[i].GetValue(objArgStruct);
                            // A null value, such as an unset string, is left null.
                            if (child != null)
                            {
                                if (InitStruct(ref child, fi[i].FieldType) == true)
                                {
                                    fi[i].SetValue(objArgStruct, child);
                                }
                                else
                                {
                                    WriteDebugLog("エラー（値初期化失敗）");
                                    return false;   // 値の初期化で失敗した
                                }
                            }
                        }
                    }
                }
                else if (tArgStruct.IsArray == true)            // 配列の場合
                {
                    // Called on an array directly: items are reset in place and the array object
                    // itself is kept.
                    Array afi = (Array)objArgStruct;
                    for (int j = 0; j < afi.Length; j++)
                    {
                        object child = afi.GetValue(j);
                        if (InitStruct(ref child, child.GetType()) == true)
                        {
                            afi.SetValue(child, j);
                        }
                        else
                        {
                            WriteDebugLog("エラー（配列初期化失敗）");
                            return false;   // 配列の初期化で失敗した
                        }
                    }
                }
                else
                {
                    // Leaf values are replaced through ref objArgStruct; the caller stores the
                    // result with SetValue.
                    if (InitTypeValue(tArgStruct, ref objArgStruct) == false)
                    {
                        WriteDebugLog("エラー（値初期化失敗）");
                        return false;   // 値の初期化で失敗した
                    }
                }
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（構造体初期化で例外エラーが発生しました） : " + e.Message.ToString());
                return false;   // 構造体の初期化で例外エラーが出た
            }

            WriteDebugLog("構造体の初期化 正常終了");
            return true;
        }
        /* ---------------------------------------------------------------- */
        public static string SaveXmlStruct(string sXmlFileName, object objArgStruct, string sCryptKey, bool bEncode)
        {
            // Writes objArgStruct as XML under ROOT_NAME to a temp file, optionally encrypts it
            // into a second temp file, then copies the result over the target path, creating its
            // folder if needed. Returns the full path written on success, "" on most failures and
            // null when the object could not be written; bEncode escapes names and values with
            // XmlConvert.EncodeName and must be matched by bDecode on load.
            WriteDebugLog("ファイル(" + sXmlFileName + ")保存開始 ---------------------------------------------------------");

            string sTempXmlFile = "";
            try
            {
                // GetTempFileName creates an empty file, so the temp path exists from here and the
                // finally block can remove it.
                sTempXmlFile = System.IO.Path.GetTempFileName();
            }
            catch (Exception e)
            {
                WriteDebugLog("例外エラー [テンポラリファイル名取得] : " + e.Message.ToString());
                return "";
            }

            try
            {
                string sFileNameSub = GetXmlFilePath(sXmlFileName);
                if (sFileNameSub == null)
                {
                    WriteDebugLog("エラー（ファイル名不正）");
                    return "";
                }

                // UTF-8 with indentation; WriteStartDocument(true) declares the document
                // standalone.
                XmlTextWriter writer = new XmlTextWriter(sTempXmlFile, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);

                System.Type tStructType = objArgStruct.GetType();

                if (SaveXmlStructValue(writer, "ROOT_NAME", tStructType.UnderlyingSystemType, objArgStruct, bEncode) == false)
                {
                    WriteDebugLog("エラー（保存エラー）");
                    return null;
                }

                writer.Close();

                WriteDebugLog("暗号化開始");

                // The XML is written in plain form first, then read whole into memory and
                // encrypted into a new temp file; the plain temp file is deleted and sTempXmlFile
                // switched so finally removes the encrypted copy.
                if (sCryptKey.Length > 0)
                {
                    WriteDebugLog("テンポラリファイルを読込");
                    FileStream fileIn = new FileStream(sTempXmlFile, FileMode.Open, FileAccess.Read);

                    byte[] bFileBuff = new byte[fileIn.Length];
                    fileIn.Read(bFileBuff, 0, bFileBuff.Length);
                    fileIn.Close();
                    WriteDebugLog("テンポラリファイルを読込;OK");

                    WriteDebugLog("暗号化キー生成");
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    // Same derivation as LoadXmlStruct, which is what lets a file saved with a key
                    // be read with the same key string.
                    des.Key = ConvertKeyBytes(sCryptKey, des.Key.Length);
                    des.IV = ConvertKeyBytes(sCryptKey, des.IV.Length);
                    WriteDebugLog("暗号化キー生成:OK");

                    string sTempXmlFileSub = System.IO.Path.GetTempFileName();

                    WriteDebugLog("テンポラリファイル出力 ファイル名:" + sTempXmlFileSub);

                    FileStream fileOut = new FileStream(sTempXmlFileSub, FileMode.Create, FileAccess.Write);
                    ICryptoTransform desencrypt = des.CreateEncryptor();
                    CryptoStream cryptStreamEncode = new CryptoStream(fileOut, desencrypt, CryptoStreamMode.Write);
                    cryptStreamEncode.Write(bFileBuff, 0, bFileBuff.Length);
                    cryptStreamEncode.Close();
                    fileOut.Close();
                    WriteDebugLog("テンポラリファイル出力:OK");

                    System.IO.File.Delete(sTempXmlFile);
                    sTempXmlFile = sTempXmlFileSub;

                }

                WriteDebugLog("暗号化 正常終了");

                // The target folder is created on demand, so a first save into a new folder
                // succeeds.
                if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(sFileNameSub)) != true)
                {
                    WriteDebugLog("保存先フォルダ作成");
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sFileNameSub));
                    WriteDebugLog("保存先フォルダ作成 正常終了");
                }

                WriteDebugLog("保存ファイル上書 開始");

                // The target is replaced only at this final step, after the temp file is complete,
                // so earlier failures leave an existing file untouched.
                System.IO.File.Copy(sTempXmlFile, sFileNameSub, true);        // ファイルの上書き
                
                WriteDebugLog("保存ファイル上書 正常終了");

                WriteDebugLog("ファイル(" + sXmlFileName + ")保存 正常終了 ---------------------------------------------------------");

                return sFileNameSub;
            }
            catch (Exception e)
            {
                WriteDebugLog("エラー（ファイル保存で例外エラーが発生しました） : " + e.Message.ToString());
                // ファイル保存処理時に
                return "";
            }
            finally
            {
                try
                {
                    // Whichever temp file is still current is deleted; errors here are swallowed
                    // so they cannot change the return value.
                    if (System.IO.File.Exists(sTempXmlFile) == true)
                    {
                        WriteDebugLog("テンポラリファイル削除 開始");
                        System.IO.File.Delete(sTempXmlFile);    // テンポラリファイルが存在したら削除・台示
                        WriteDebugLog("テンポラリファイル削除 正常終了");
                    }
                }
                catch (Exception)
                {
                    StackTrace st = new StackTrace();
                }
            }
        }
        /* ---------------------------------------------------------------- */
        private static byte[] ConvertKeyBytes(string sCryptKey, int nSize)
        {
            // Turns the key string into exactly nSize bytes: its UTF-8 bytes, cut off at nSize or
            // padded with zeros. For "abc" and nSize 8 this gives 61 62 63 00 00 00 00 00, and key
            // strings that agree in their first 8 UTF-8 bytes give the same DES key and IV.
            try
            {
                byte[] bKeys = System.Text.Encoding.UTF8.GetBytes(sCryptKey);
                byte[] bKeyBuff = new byte[nSize];
                for (int i = 0; i < bKeyBuff.Length; i++)
                {
                    if (i < bKeys.Length)
                    {
                        bKeyBuff[i] = bKeys[i];
                    }
                    else
                    {
                        bKeyBuff[i] = 0;
                    }
                }
                return bKeyBuff;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                WriteDebugLog("エラー（キー文字列からbyte型のキーを生成で例外エラーが発生しました） : " + e.Message.ToString());
                return null;    // キーの生成処理が例外
            }
        }
        /* ---------------------------------------------------------------- */
        private static bool SaveXmlStructValue(XmlTextWriter writer, string sElementName, System.Type tArgStruct, object objArgStruct, bool bEncode)
        {
            // Writes one element named sElementName with a TYPE attribute holding the type's full
            // name, choosing the layout from tArgStruct: nested types get one child per declared
            // field, arrays one child per item, everything else a text value. tArgStruct is the
            // declared type passed down by the caller, not necessarily the runtime type of
            // objArgStruct. Any exception returns false, which stops the whole save.
            try
            {
                WriteDebugLog("保存対象取得 型:" + tArgStruct.UnderlyingSystemType.FullName + " 名称:" + sElementName);

                string sObjType = tArgStruct.UnderlyingSystemType.Name;
                string sObjFull = tArgStruct.UnderlyingSystemType.FullName;

                if (tArgStruct.IsNested == true)
                {

                    if (bEncode == true)
                    {
                        writer.WriteStartElement(XmlConvert.EncodeName(sElementName));
                        writer.WriteAttributeString("TYPE",XmlConvert.EncodeName(sObjFull));
                    }
                    else
                    {
                        writer.WriteStartElement(sElementName);
                        writer.WriteAttributeString("TYPE", sObjFull);
                    }

                    // Same field set and order as LoadXmlStructValue, so loading finds each field
                    // near the cursor it expects.
                    FieldInfo[] fi = tArgStruct.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    for (int i = 0; i < fi.Length; i++)
                    {
                        object child = fi[i].GetValue(objArgStruct);
                        if (SaveXmlStructValue(writer, fi[i].Name, fi[i].FieldType, child, bEncode) == false)
                        {
                            return false;   // 構造体の保存で失敗した
                        }
                    }

                    writer.WriteEndElement();
                }
                else if (tArgStruct.IsArray == true)
                {
                    if (bEncode == true)
                    {
                        writer.WriteStartElement(XmlConvert.EncodeName(sElementName));
                        writer.WriteAttributeString("TYPE", XmlConvert.EncodeName(sObjFull));
                    }
                    else
                    {
                        writer.WriteStartElement(sElementName);
                        writer.WriteAttributeString("TYPE", sObjFull);
                    }

                    // A null array writes an element with TYPE but no ARRAY attribute, which
                    // LoadXmlStructValue reads back as an empty array of that type.
                    if (objArgStruct != null)
                    {
                        Array afi = (Array)objArgStruct;
                        Type aft = afi.GetType();

                        if (bEncode == true)
                        {
                            writer.WriteAttributeString("ARRAY", XmlConvert.EncodeName(afi.Length.ToString()));
                        }
                        else
                        {
                            writer.WriteAttributeString("ARRAY", afi.Length.ToString());
                        }

                        System.Type tArrayType = null;
                        // The element type is taken from the array's full name minus its trailing
                        // "[]": "System.String[]" gives "System.String". When Type.GetType cannot
                        // resolve that name, the runtime type of the first item is used instead.
                        if (aft.UnderlyingSystemType.FullName.Length >= 3)
                        {
                            int nLen = aft.UnderlyingSystemType.FullName.Length;
                            string sArrayType = aft.UnderlyingSystemType.FullName.Substring(0, nLen - 2);
                            tArrayType = Type.GetType(sArrayType);
                        }

                        if (tArrayType == null)
                        {
                            object child = afi.GetValue(0);
                            tArrayType = child.GetType().UnderlyingSystemType;
                        }

                        for (int i = 0; i < afi.Length; i++)
                        {
                            object child = afi.GetValue(i);

                            // Items reuse the array's element name, so the XML holds repeated
                            // same-named children that LoadXmlStructValue tells apart by their
                            // order from the cursor and their shared parent.
                            if (SaveXmlStructValue(writer, sElementName, tArrayType, child, bEncode) == false)
                            {
                                return false;   // 配列の保存で失敗した
                            }
                        }
                    }

                    writer.WriteEndElement();
                }
                else
                {
                    if (bEncode == true)
                    {
                        writer.WriteStartElement(XmlConvert.EncodeName(sElementName));
                        writer.WriteAttributeString("TYPE", XmlConvert.EncodeName(sObjFull));
                    }
                    else
                    {
                        writer.WriteStartElement(sElementName);
                        writer.WriteAttributeString("TYPE", sObjFull);
                    }


                    // A null value writes an empty element, which loads back as "" for a string
                    // and fails conversion for numbers.
                    if (objArgStruct != null)
                    {
                        string sArgStruct = "";
                        // The "/" and ":" in this format are replaced by the current culture's
                        // date and time separators; LoadXmlStructValue reads the text back with
                        // DateTime.TryParse.
                        if (sObjType.CompareTo("DateTime") == 0)
                        {
                            sArgStruct = ((System.DateTime)objArgStruct).ToString("yyyy/MM/dd HH:mm:ss");
                        }
                        else
                        {
                            sArgStruct = objArgStruct.ToString();
                        }

                        if (bEncode == true)
                        {
                            // EncodeName escapes characters not allowed in XML names, e.g. a space
                            // becomes _x0020_, and DecodeName on load reverses it.
                            writer.WriteString(XmlConvert.EncodeName(sArgStruct));
                        }
                        else
                        {
                            writer.WriteString(sArgStruct);
                        }
                    }
                    writer.WriteEndElement();
                }
                return true;
            }
            catch (Exception e)
            {
                StackTrace st = new StackTrace();
                return false;   // 保存で例外エラーが出た
            }
        }
        /* ---------------------------------------------------------------- */
        public static string sDebugLogPath = "";
        /// <summary>
        /// Every log call in this class goes through here; the body writes nothing and only returns
        /// true.
        /// </summary>
        static private bool WriteDebugLog(string sDebugText)
        {
            return true;
        }
    }
}
