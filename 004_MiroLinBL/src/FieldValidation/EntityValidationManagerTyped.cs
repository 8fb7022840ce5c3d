namespace MiroLin.BL.FieldValidation
{
}
