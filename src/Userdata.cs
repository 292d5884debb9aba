/*
 * Account record that is stored as JSON on disk and carried in network messages.
 */
using System;

[Serializable]
public class Userdata
{
    public string username;
    public string password;
    public int gamesPlayed;
}
