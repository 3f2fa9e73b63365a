/*
 * Utility class with only a public parameterless constructor.
 */
using UnityEngine;

public class Util
{
    public Util() {}
}
