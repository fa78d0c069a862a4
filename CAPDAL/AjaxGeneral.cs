/// <summary>Registered for Ajax by LibCirculation and uctllibrary; none of its members is called.</summary>
public class AjaxGeneral
{
}
