/*
 * Requests the declared permissions twice with the console captured, and the second round must
 * print nothing new. Afterwards the stub's granted set must hold just Camera, LocationWhenInUse
 * and Sms.
 */
using Microsoft.Maui.ApplicationModel;

namespace CSharpShellCore.Tests;

public class PermissionsHelperTests
{
    [Fact]
    public async Task EachDeclaredGroupIsRequestedOnce()
    {
        StringWriter output = new();
        TextWriter earlier = System.Console.Out;
        System.Console.SetOut(output);
        try
        {
            await PermissionsHelper.RequestDeclaredPermissonsAsync();
            string firstPrompts = output.ToString();
            await PermissionsHelper.RequestDeclaredPermissonsAsync();
            Assert.Equal(firstPrompts, output.ToString());
        }
        finally
        {
            System.Console.SetOut(earlier);
        }

        var granted = typeof(Permissions).GetNestedTypes()
            .Where(type => !type.IsAbstract)
            .Where(type => ((Permissions.BasePermission)Activator.CreateInstance(type)).CheckStatusAsync().Result == PermissionStatus.Granted)
            .Select(type => type.Name);
        Assert.Equal(["Camera", "LocationWhenInUse", "Sms"], granted);
    }
}
