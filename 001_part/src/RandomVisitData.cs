using UnityEngine;
public class RandomVisitData : VisitData
{
}
