/*
 * Holds fixed strings that name applications, in pairs for each application: a display title and a
 * shorter name.
 */
namespace SapsCommonResources
{
    public static class Constants
    {
        public const string InstructorApplicationTitle = "LLEAP";
        public const string InstructorApplication = "LLEAP";
        public const string PatientMonitorTitle = "Zalrevel Patient Monitor";
        public const string PatientMonitor = "Patient Monitor";
        public const string SimulationEngineTitle = "Zalrevel Simulation Engine";
        public const string SimulationEngine = "Simulation Engine";
    }
}
