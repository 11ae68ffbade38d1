/*
 * Three identically shaped structs, each pairing an int item id with an int index.
 */
using Ionic.Zlib;

#pragma warning disable 1591
public struct msg_pkgitmidx {
  public int itemid;
  public int itemidx;
}

public struct msg_repoitmidx {
  public int itemid;
  public int itemidx;
}

public struct msg_temprepoitmidx {
  public int itemid;
  public int itemidx;
}
#pragma warning restore 1591
