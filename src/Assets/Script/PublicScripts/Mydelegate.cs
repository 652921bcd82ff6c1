/// <summary>
/// Delegate type for any method that takes one int and returns void.
/// </summary>
public delegate void Mydelegate(int x);
