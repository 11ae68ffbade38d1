// The game's missing enums of equipment positions, system buttons and window toggle groups (the members the files use).
public enum PosType { PT_BEGIN = 0, PT_CUIRASSCD = 11, PT_PEACECD = 12, PT_RANGED = 13 }

public enum SystemButtonKey { SBK_COMPOSE = 12 }

// Toggle group numbers of sub-tabs.
public enum WindowType { composeSub = 41 }
