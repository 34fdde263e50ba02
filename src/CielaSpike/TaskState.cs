/*
 * Lifecycle states for a task; Init is zero, so default(TaskState) is Init.
 */
namespace CielaSpike
{
  public enum TaskState
  {
    Init,
    Running,
    Done,
    Cancelled,
    Error,
  }
}
