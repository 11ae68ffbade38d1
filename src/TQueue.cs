// The game's first-in first-out queue.
public class TQueue<T> : System.Collections.Generic.Queue<T> { }
