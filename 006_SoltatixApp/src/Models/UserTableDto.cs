/*
 * Row model for a user table. FromResponse maps each permission through
 * PermissionTableDto.FromResponse into a new list and takes CreatedAt from the response's
 * CreatedTimestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltatix.ApiProtocol.UserDtos;

namespace Soltatix.App.Models;

public class UserTableDto
{
    public required int Id { get; set; }
    public required string Username { get; set; }
    public List<PermissionTableDto> Permissions { get; set; } = [];
    public required DateTime CreatedAt { get; set; }

    public static UserTableDto FromResponse(UserResponseDto user)
    {
        return new UserTableDto
        {
            Id = user.Id,
            Username = user.Username,
            Permissions = user.Permissions.Select(PermissionTableDto.FromResponse).ToList(),
            CreatedAt = user.CreatedTimestamp
        };
    }
}
