/*
 * Plain value structs for ranking records, pairing uint fields with name strings; they hold no
 * logic.
 */
using Ionic.Zlib;

#pragma warning disable 1591
public struct pls {
  public uint cid;
  public uint rnkv;
  public string name;
}

public struct ranks {
  public uint clid;
  public string clname;
}

public struct rnkary {
  public uint ybs;
  public string name;
  public uint cid;
  public uint carr;
}
#pragma warning restore 1591
