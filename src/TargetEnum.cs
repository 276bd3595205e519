/// <summary>
/// What a CameraControl's step value drives.
/// </summary>
public enum TargetEnum { Distance }
