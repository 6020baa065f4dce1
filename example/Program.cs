using System;
using Autodesk.Aec.Building.Plumbing.DatabaseServices;

namespace Example
{
    /// <summary>
    /// Gets a fixture unit table from the host, adds a few rows, changes one row's loads and
    /// prints the rows.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            using (FixtureUnitTableDefinition table = Host.Create<FixtureUnitTableDefinition>())
            {
                FixtureUnitRecordCollection rows = table.FixtureUnitRecords;
                rows.Add(new FixtureUnitRecord("Lavatory", Occupancy.Private, 0.5, 0.5, 1.0));
                rows.Add(new FixtureUnitRecord("Lavatory", Occupancy.Public, 1.5, 1.5, 2.0));
                rows.Add(new FixtureUnitRecord("Kitchen sink", Occupancy.Private, 1.0, 1.0, 2.0));

                // Only the loads are written; the row keeps its fixture name and occupancy.
                rows[2] = new FixtureUnitRecord(1.5, 1.5, 3.0);

                foreach (FixtureUnitRecord row in rows)
                {
                    Console.WriteLine("{0,-14}{1,-9}cold {2}  hot {3}  waste {4}",
                        row.Fixture, row.Occupancy, row.Cold, row.Hot, row.Waste);
                }
            }
        }
    }
}
