/*
 * Builds an arena challenger record from msg_olarena_challenge, copying rank, id, ismon and
 * combpt; the other fields keep their defaults.
 */
using NetSocket;

public class ChallengeData
{
    public string name;
    public int sex;
    public int carr;
    public int clothing;
    public int weapon;
    public uint rank;
    public uint id;
    public bool ismon;
    public int combpt = -9999999;

    public ChallengeData(msg_olarena_challenge data)
    {
        rank = data.rank;
        id = data.id;
        ismon = (bool)data.ismon;
        combpt = data.combpt;
    }
}
