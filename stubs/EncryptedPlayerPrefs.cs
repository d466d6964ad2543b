// Stand-in for the encrypted preferences plug-in: each int is kept in PlayerPrefs beside a
// checksum of its key and value; a value whose checksum does not match reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    static string Checksum(string key, int value) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "=" + value))).Substring(0, 16);

    public static int GetInt(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue);
        return PlayerPrefs.GetString(key + ".check", null) == Checksum(key, value) ? value : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + ".check", Checksum(key, value));
    }
}
