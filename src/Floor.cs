/*
 * Per-floor record: floor and stairs transforms, UI objects, guard and prisoner counts, type,
 * level, prisoner time and last-searched time.
 */
using UnityEngine;
using System;

[Serializable]
public struct Floor
{
    public Transform floor;
    public Transform stairs;
    public GameObject floorNumber;
    public int numGuards;
    public int numPrisoners;
    public string floorType;
    public int floorLevel;
    public GameObject floorButton;
    public GameObject floorLevelButton;
    public GameObject floorLevelLabel;
    public int prisonerTime;
    public float lastSearched;
}
