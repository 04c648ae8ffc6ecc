/*
 * The groups sidequests belong to; an item can be the solution of one group.
 */
public enum SidequestGroup
{
    Group0,
    Group1,
    Group2,
    Group3,
    Group4,
}
