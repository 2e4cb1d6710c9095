/*
 * Holds one validation error or warning with where to show it: a designer group and subsection, an
 * object to focus, and optional extra data. Revision stays -1 unless the six-argument constructor
 * sets it.
 */
using System;

public class ErrorItem
{
    public string Error;
    public bool IsWarning;
    public int DesignerGroup;
    public int DesignerSubsection;
    public object ControlToFocus;
    public object ExtraData;
    public int Revision = -1;

    public ErrorItem(string Error, int group, int subsection, Object ControlToFocus)
    {
        this.Error = Error;
        this.DesignerGroup = group;
        this.DesignerSubsection = subsection;
        this.ControlToFocus = ControlToFocus;
    }

    public ErrorItem(string Error, int group, int subsection, Object ControlToFocus, Object ExtraData, int Revision)
        : this(Error, group, subsection, ControlToFocus)
    {
        this.ExtraData = ExtraData;
        this.Revision = Revision;
    }
}
