/*
 * Serializable record pairing an integer key with a product name and receipt string.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Eppy;

[Serializable]
public class PlayerReceipt {
    public int m_key;
    public string m_productName;
    public string m_receipt;
}
