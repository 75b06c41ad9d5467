/*
 * Keeps a second copy of ConnectionController's Rijndael helpers: 256-bit key and block, CBC mode,
 * PKCS7 padding and Base64 text. The component exercises them when it starts. Start calls
 * TestCrypt, which encrypts a sample JSON user record and logs the ciphertext. TestCrypt then
 * replaces that ciphertext with a fixed Base64 string and hands it to TestDecrypt, which logs the
 * decrypted text through DebugController.
 */
using Facebook;
using LitJson;
using SimpleJSON;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class CryptingScript : MonoBehaviour
{
    /// <summary>
    /// These must equal ConnectionController's constants for text from either class to decrypt in
    /// the other.
    /// </summary>
    private const string rjKey = "REPLACE_WITH_32_CHAR_KEY_0000000";
    private const string rjIV = "REPLACE_WITH_32_CHAR_IV_00000000";

    /// <summary>
    /// Same steps as ConnectionController.Encrypt: UTF-8 bytes, encrypted through a CryptoStream,
    /// then Base64 text.
    /// </summary>
    static public string EncryptRJ256(string texteaChiffrer)
    {
        RijndaelManaged cipher = new RijndaelManaged
        {
            // adjust key and IV sizes to be 32 bytes / 256 bits
            Padding = PaddingMode.PKCS7,
            Mode = CipherMode.CBC, // <-- needed to use IV
            KeySize = 0x100,
            BlockSize = 0x100
        };

        var k = System.Text.Encoding.UTF8.GetBytes(rjKey);
        var v = System.Text.Encoding.UTF8.GetBytes(rjIV);

        ICryptoTransform encryptor = cipher.CreateEncryptor(k, v);
        MemoryStream to = new MemoryStream();
        CryptoStream writer = new CryptoStream(to, encryptor, CryptoStreamMode.Write);

        //string Text rassembler par octet :
        byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(texteaChiffrer);
        writer.Write(plainBytes, 0, plainBytes.Length);
        writer.FlushFinalBlock();
        byte[] encryptedBytes = to.ToArray();

        return System.Convert.ToBase64String(encryptedBytes);

    }

    //Fonciton qui décrypte un text sur la base de RIJNDAEL 256 :
    static public string DecryptRJ256(string prm_text_to_decrypt)
    {
        RijndaelManaged cipher = new RijndaelManaged
        {
            Padding = PaddingMode.PKCS7,
            Mode = CipherMode.CBC, // <-- needed to use IV
            KeySize = 0x100,
            BlockSize = 0x100
        };

        var k = System.Text.Encoding.UTF8.GetBytes(rjKey);
        var v = System.Text.Encoding.UTF8.GetBytes(rjIV);

        ICryptoTransform decryptor = cipher.CreateDecryptor(k, v);

        // Decodage base64:
        byte[] bytes = System.Convert.FromBase64String(prm_text_to_decrypt);
        // Sized to the ciphertext length. Only the count returned by Read is decoded below.
        byte[] decryptedBytes = new byte[bytes.Length];
        MemoryStream from = new MemoryStream(bytes);
        CryptoStream reader = new CryptoStream(from, decryptor, CryptoStreamMode.Read);

        int length = reader.Read(decryptedBytes, 0, decryptedBytes.Length);

        return System.Text.Encoding.UTF8.GetString(decryptedBytes, 0, length);
    }


    void Start()
    {

        TestCrypt();
    }

    public void TestCrypt()
    {
        var toTextCrypt = "{\"user\":{\"id\": 10000000000000001,\"email_address\": \"jdoe@mail.example\", \"first_name\": \"Jane\",\"last_name\": \"Doe\", \"gender\": \"male\",\"cin\": \"0000001\",\"phone\": \"22222222\"}}";
        var crypted = EncryptRJ256(toTextCrypt);
        DebugController.instance.Log(crypted);
        // The ciphertext just logged is not what gets decrypted. The fixed literal is, and
        // FromBase64String throws FormatException if it is not valid Base64.
        crypted = "nZNWmUKL+4oMONNjn9FzD8AA1NI60LFTqxxNYja22TqjcxzcgcaDcPTQNnlcwIAa6FGOTazJ1SxBfHr5J0k84A==";

        TestDecrypt(crypted);
    }

    public void TestDecrypt(string decrypt)
    {
        DebugController.instance.Log(DecryptRJ256(decrypt));
    }
}
