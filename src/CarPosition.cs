//Lane a traffic vehicle is placed in
public enum CarPosition { Center, Left, Right }
