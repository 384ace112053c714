/// <summary>
/// Switch for the info points' icon rotation and scaling
/// </summary>
public enum Option {Enabled, Disabled}
