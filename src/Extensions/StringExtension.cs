/*
 * Substring helpers that cut text from the left, the middle or the right, a helper that turns
 * empty text into null, and AES helpers that work on Base64 text. The substring helpers accept a
 * length past the end, but a negative length or start still reaches Substring and throws.
 */
namespace BelbeLio.Extensions
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class StringExtension
    {
        /// <summary>
        /// 文字列の左を指定超で切り抜いて、返却する。文字列長よりも大きい場合、文字列すべてを返却する。
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <param name="length">切り抜く文字列長</param>
        /// <returns>切り抜かれた文字列</returns>
        public static string Left(this String self, int length)
        {
            // Example: "ABC".Left(5) returns "ABC", and "ABC".Left(2) returns "AB".
            if (length > self.Length)
            {
                return self;
            }
            else
            {
                return self.Substring(0, length);
            }
        }

        /// <summary>
        /// 文字列の指定位置から指定超で切り抜いて、返却する。0なら切り抜く文字列長の指定がない。
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <param name="start">切り抜く開始位置</param>
        /// <param name="length">切り抜く文字数</param>
        /// <returns>切り抜かれた文字列</returns>
        public static string Mid(this String self, int start, int length = 0)
        {
            if (start >= self.Length)
            {
                return "";
            }
            else
            {
                // A length of 0 takes the rest: "ABCDE".Mid(1) gives "BCDE" and "ABCDE".Mid(1, 2)
                // gives "BC"; a length that runs past the end throws.
                return self.Substring(start, length == 0 ? self.Length - start : length);
            }
        }

        /// <summary>
        /// 文字列の右から指定超で切り抜いて、返却する。文字列長よりも大きい場合、文字列すべてを返却する。
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <param name="length">切り抜く文字列長</param>
        /// <returns>切り抜かれた文字列</returns>
        public static string Right(this String self, int length)
        {
            if (length > self.Length)
            {
                return self;
            }
            else
            {
                // The cut starts Length - length from the front: "ABCDE".Right(2) is Substring(3,
                // 2), which is "DE".
                return self.Substring(self.Length - length, length);
            }
        }

        /// <summary>
        /// 空文字列をNull変換する。
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <returns>Null変換された文字列</returns>
        public static string EmptyToNull(this String self)
        {
            // Null also comes back as null; only "" is converted, and whitespace-only text is
            // returned unchanged.
            if (string.IsNullOrEmpty(self))
            {
                return null;
            }
            else
            {
                return self;
            }
        }

        /// <summary>
        /// 暗号化を行う
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <param name="key">キー</param>
        /// <param name="iv">初期化ベクトル</param>
        /// <returns>暗号化された文字列</returns>
        public static string Encrypt(this String self, string key, string iv)
        {
            // The input must itself be Base64: its decoded bytes are what gets encrypted, and the
            // ciphertext comes back as Base64.
            byte[] bytes = Convert.FromBase64String(self);

            using (Aes aes = Aes.Create())
            {
                // The key and IV are the ASCII bytes of the given strings, so the key must be 16,
                // 24 or 32 characters and the IV 16, or Aes rejects them.
                aes.Key = Encoding.ASCII.GetBytes(key);
                aes.IV = Encoding.ASCII.GetBytes(iv);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// 復号化を行う
        /// </summary>
        /// <param name="self">【this】対象文字列</param>
        /// <param name="key">キー</param>
        /// <param name="iv">初期化ベクトル</param>
        /// <returns>復号化された文字列、nullのときは復号化失敗</returns>
        public static string Decrypt(this String self, string key, string iv)
        {

            // Any failure, from bad Base64 to a wrong key or bad padding, comes back as null
            // instead of an exception.
            try
            {
                // 復元
                byte[] bytes = Convert.FromBase64String(self);

                using (Aes aes = Aes.Create())
                {
                    aes.Key = Encoding.ASCII.GetBytes(key);
                    aes.IV = Encoding.ASCII.GetBytes(iv);
                    ICryptoTransform decr = aes.CreateDecryptor();
                    decr.TransformFinalBlock(bytes, 0, bytes.Length);
                    return Convert.ToBase64String(decr.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch (Exception)
            {
                return null;
            }

        }


    }


}
