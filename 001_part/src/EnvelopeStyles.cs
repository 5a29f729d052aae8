using UnityEngine;
public class EnvelopeStyles : ScriptableObject
{
}
