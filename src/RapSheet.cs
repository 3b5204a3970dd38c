/*
 * Instigation and murder counts, a crime, and parole grant and deny remarks.
 */
using System;

[Serializable]
public struct RapSheet
{
    public int numInstigations;
    public int numMurders;
    public string crime;
    public string paroleRemarkGrant;
    public string paroleRemarkDeny;
}
