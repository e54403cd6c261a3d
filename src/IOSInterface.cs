/*
 * Declares an empty IOSInterface class with no members.
 */
using UnityEngine;

public class IOSInterface
{
}
