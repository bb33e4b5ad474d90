/*
 * Defines shared static application functionalities with numeric ids, each exposing its label
 * read-only from a private field.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Soltatix.Models;
using Soltatix.Models.Entities;
using Soltatix.Models.Interfaces;

namespace Soltatix.Api.Db;

public partial class AppFunctionality : EntityBase, ILabelledEntity
{
    private string _label;

    /// <summary>
    /// Names come from nameof, so renaming one of these fields changes the value passed to the
    /// constructor.
    /// </summary>
    public static readonly AppFunctionality Update = new (1, nameof(Update));
    public static readonly AppFunctionality Restart = new (2, nameof(Restart));
    public static readonly IReadOnlyList<AppFunctionality> Functionalities = [ Update, Restart ];

    public override int Id { get; set; }
    public string Label => _label;
}
