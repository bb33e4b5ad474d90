/*
 * Groups a list of permission UI contexts under a single label, as a positional record.
 */
using System.Collections.Generic;
using Soltatix.ApiClients;

namespace Soltatix.App.ViewModels.Pages;

public record LabelledPermissionsContext(string Label,
                                         List<PermissionUiContext> Permissions);
