using UnityEngine;
public class EnvelopeData : ScriptableObject
{
}
