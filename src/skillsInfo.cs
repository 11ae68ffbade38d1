// Stands in for a learned skill's info; the built files only carry it.
public class skillsInfo
{
}
