/*
 * Encrypts strings with DES into Base64 text and reverses that. Both directions turn the static
 * EncryptionKey into UTF-8 bytes and fit them to the DES key and IV length with ResizeBytesArray,
 * so text decrypts only under the key it was encrypted with. The key and the empty-string flag are
 * static, so a change affects every caller in the process.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Linq;

namespace DBMaskCommon
{
    /// <summary>
    /// 文字列の暗号化/復号化を行うためのクラス
    /// </summary>
    public class StringEncryption
    {
        /// <summary>コンストラクタ</summary>
        public StringEncryption()
        {
            // Creating an instance resets the shared static key and flag to their defaults for
            // every caller, undoing any earlier assignment to EncryptionKey or IsEmptyEncrypted.
            m_strEncryptionKey = "OK";
            m_blnIsEmptyEncrypted = false;
        }

        private static string m_strEncryptionKey = "OK";
        /// <summary>暗号化/復号化のキー</summary>
        public static string EncryptionKey
        {
            get { return m_strEncryptionKey; }
            set { m_strEncryptionKey = value; }
        }

        private static bool m_blnIsEmptyEncrypted = false;
        /// <summary>
        /// True:文字列が空の場合は暗号化によって文字列を置き換えます。
        /// False：文字列が空の場合は暗号化しません。
        /// </summary>
        public static bool IsEmptyEncrypted
        {
            get { return m_blnIsEmptyEncrypted; }
            set { m_blnIsEmptyEncrypted = value; }
        }

        /// <summary>
        /// 文字列（プレーンテキスト）を暗号化します（DES暗号化アルゴリズム）
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>暗号化された文字列</returns>
        public static string EncryptString(string str)
        {
            // IsEmptyEncrypted＝true：文字列が空の場合は暗号化によって文字列を置き換えます
            // IsEmptyEncrypted＝false：文字列が空の場合は暗号化しません
            if ((m_blnIsEmptyEncrypted == false) && (str.Length <= 0))
            {
                // Empty input with the flag false comes back unchanged, and DecryptString needs
                // the same flag to pass it back; a null argument throws at str.Length.
                return str;
            }

            //暗号化する文字列をバイト配列に変換
            byte[] rawstr = System.Text.Encoding.UTF8.GetBytes(str);
            //暗号化キーをバイト配列に変換
            byte[] key = System.Text.Encoding.UTF8.GetBytes(m_strEncryptionKey);

            byte[] encstr;
            DESCryptoServiceProvider des = null;
            MemoryStream msEncrypt = null;
            ICryptoTransform encryptor = null;
            CryptoStream csEncrypt = null;
            try
            {
                //DESオブジェクト作成
                des = new DESCryptoServiceProvider();
                //Key、IVのサイズを設定
                des.Key = ResizeBytesArray(key, des.Key.Length);
                // The IV comes from the same key bytes. DES uses 8-byte keys and IVs, so Key and
                // IV end up equal, and DecryptString can rebuild both from the key alone.
                des.IV = ResizeBytesArray(key, des.IV.Length);
                //暗号化した内容を保存するMemoryStreamオブジェクトを作成
                msEncrypt = new MemoryStream();
                //暗号化オブジェクト（変換オブジェクト）の作成
                encryptor = des.CreateEncryptor();
                //暗号化ストリームを作成
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
                //文字列を暗号化して、暗号化ストリームに書き込む
                csEncrypt.Write(rawstr, 0, rawstr.Length);
                //最後の部分をフラッシュする
                csEncrypt.FlushFinalBlock();
                //暗号化されたデータを取り出す
                encstr = msEncrypt.ToArray();
            }
            finally
            {
                //ストリームを閉じる
                if (csEncrypt != null) csEncrypt.Close();
                if (msEncrypt != null) msEncrypt.Close();
            }
            // FlushFinalBlock wrote the padded last block, so the output covers whole 8-byte
            // blocks: 5 input bytes give 8 cipher bytes and 12 Base64 characters, and an empty
            // string with the flag true gives one full padding block.
            return Convert.ToBase64String(encstr);
        }

        /// <summary>
        /// 暗号化された文字列を復号化します（DES暗号化アルゴリズム）
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>復号化された文字列</returns>
        public static string DecryptString(string str)
        {
            // IsEmptyEncrypted＝true：文字列が空の場合は暗号化によって文字列を置き換えます
            // IsEmptyEncrypted＝false：文字列が空の場合は暗号化しません
            if (m_blnIsEmptyEncrypted == false && str.Length <= 0)
            {
                // This mirrors the check in EncryptString; text that is not valid Base64 makes
                // Convert.FromBase64String throw FormatException before decryption starts.
                return str;
            }

            //暗号化された文字列をバイト配列に変換
            byte[] encstr = Convert.FromBase64String(str);
            //暗号化キーをバイト配列に変換
            byte[] key = System.Text.Encoding.UTF8.GetBytes(m_strEncryptionKey);

            string rawstr = "";
            DESCryptoServiceProvider des = null;
            MemoryStream msEncrypt = null;
            ICryptoTransform encryptor = null;
            CryptoStream csEncrypt = null;
            StreamReader swEncrypt = null;
            try
            {
                //DESオブジェクト作成
                des = new DESCryptoServiceProvider();
                //Key、IVのサイズを設定
                des.Key = ResizeBytesArray(key, des.Key.Length);
                // Key and IV must be built exactly as in EncryptString, or the output will not
                // match the original text.
                des.IV = ResizeBytesArray(key, des.IV.Length);

                //暗号化された内容を読み取るMemoryStreamオブジェクトを作成
                // （pass＝復号化するバイトデータ）
                msEncrypt = new MemoryStream(encstr);
                //復号化オブジェクト（変換オブジェクト）の作成
                encryptor = des.CreateDecryptor();
                //暗号化ストリームを作成
                csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Read);
                //暗号化ストリームを読み取るStreamReaderの作成
                swEncrypt = new StreamReader(csEncrypt, System.Text.Encoding.UTF8);

                //復号化されたデータを取り出す
                rawstr = swEncrypt.ReadToEnd();
            }finally{
                //ストリームを閉じる
                if (swEncrypt != null) swEncrypt.Close();
                // The streams close in reverse order of creation: reader, then CryptoStream, then
                // MemoryStream.
                if (csEncrypt != null) csEncrypt.Close();
                if (msEncrypt != null) msEncrypt.Close();
            }

            return rawstr;
        }

        /// <summary>
        /// バイト配列の長さを変更する
        /// </summary>
        /// <remarks>
        /// 配列の長さが指定されたサイズより短い時は、後ろに0x00が追加されます。
        /// EncryptString()、DecryptString()で、キー及びIVのサイズ調整に使用されます。
        /// </remarks>
        private static byte[] ResizeBytesArray(byte[] bytes, int newSize) {
            byte[] newBytes = new byte[newSize];
            // Keys of newSize bytes or fewer are copied to the front of the zero-filled array: a
            // 3-byte key sized to 8 gives those 3 bytes followed by 5 zero bytes.
            if (bytes.Length <= newSize){
                for (int i = 0; i < bytes.Length; i++){
                    newBytes[i] = bytes[i];
                }
            }else{
                int j = 0;
                for (int i = 0; i < bytes.Length; i++) {
                    // Longer keys are folded by XOR, with j wrapping back to 0. A 10-byte key
                    // sized to 8 gives byte 0 XOR byte 8, byte 1 XOR byte 9, then bytes 2 to 7
                    // unchanged, so every key byte affects the result.
                    newBytes[j++] ^= bytes[i];
                    if (j >= newBytes.Length) j = 0;
                }
            }
            return newBytes;
        }
    }
}
