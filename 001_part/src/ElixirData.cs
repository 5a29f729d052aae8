using UnityEngine;
public class ElixirData : PlantData
{
}
