/// <summary>
/// Operation mode of a BillingDialog; NONE once the dialog is reset.
/// </summary>
public enum OperationMode
{
    NONE
}
