/*
 * Two arguments convert the saved page at the first path into subject files under the second;
 * otherwise the planner fetch runs.
 */
namespace SimplePlanner
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 2)
                new File2dbConverter().convert(args[0], args[1]);
            else
            {
                Logic.PlannerService.GetPlannerWebpages();
                Logic.PlannerService.FetchNTUData();
            }
        }
    }
}
