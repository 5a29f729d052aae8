/*
 * Empty plain class with no fields or methods, and not a MonoBehaviour.
 */
using UnityEngine;

public class CSVImporter
{
}
