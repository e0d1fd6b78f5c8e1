/*
 * Serializable MonoBehaviour with no members, adding nothing to its base.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class Song : MonoBehaviour
{
}
