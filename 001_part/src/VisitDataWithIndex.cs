/*
 * Pairs a VisitData with an integer index; the constructor only stores both values.
 */
using UnityEngine;

public class VisitDataWithIndex
{
    public int index;
    public VisitData visitData;

    public VisitDataWithIndex(int index, VisitData visitData)
    {
        this.index = index;
        this.visitData = visitData;
    }
}
