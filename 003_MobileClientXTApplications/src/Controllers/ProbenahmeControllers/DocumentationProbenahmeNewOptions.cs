namespace MobileClientXT.Applications.Controllers.ProbenahmeControllers
{
  using MobileClientXT.Applications.Controllers.ControllerBase;
  using MobileClientXT.Domain;

  /// <summary>
  /// Defines some optional data and controller actions to improve usability
  /// when creating data from an external context using a 
  /// <see cref="DocumentProbenahmeBaseController{T}"/>.
  /// </summary>
  public class DocumentationProbenahmeNewOptions : DocumentationNewOptions
  {
    /// <summary>
    /// Create a new data item bounded to the <see cref="Betrieb">premise</see>.
    /// </summary>
    public Betrieb Betrieb { get; set; }

    /// <summary>
    /// Create a new data item linked with the <see cref="ProbenplanPositionBase">sampling plan</see> position.
    /// </summary>
    public ProbenplanPositionBase ProbenplanPosition { get; set; }

    /// <summary>
    /// Copy the specified <see cref="ProbenahmeBase">sampling</see> in a new item.
    /// </summary>
    public ProbenahmeBase CopySource { get; set; }
  }
}
