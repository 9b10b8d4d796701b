//Which way a traffic vehicle changes lane after it is placed
public enum CarDirection { Normal, Right, Left }
