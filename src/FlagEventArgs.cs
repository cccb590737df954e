using System;

public sealed class FlagEventArgs:  System.EventArgs {

    private bool flag;

    public FlagEventArgs() {
    }

    public bool Flag() {
        return this.flag;
    }

    public void Flag(bool value) {
        this.flag = value;
    }

}
