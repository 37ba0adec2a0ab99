namespace SydeTo
{
    /// <summary>
    /// The add-in registers in-process with register.exe's form.
    /// </summary>
    class frmRegister : global::Register.frmRegister { }
}
