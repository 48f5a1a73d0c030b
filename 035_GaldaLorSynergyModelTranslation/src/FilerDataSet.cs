/*
 * Declares FilerDataSet, a public class with no members.
 */
using System.Data.SqlClient;

public class FilerDataSet
{
}
