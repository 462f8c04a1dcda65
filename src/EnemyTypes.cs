/*
 * Serializable wrapper so a list of enemies can be edited and saved in the inspector.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public struct EnemyTypes
{
    public List<EnemyBase> Enemies;
}
