/*
 * Decodes a Base64 diagnostic payload that arrives on one of four source endpoints (traffic, node,
 * neighbour, boot) into typed result objects. The public entry point is update. It turns the
 * string into bytes, picks the ParserBlock for the endpoint from the ParserFactory singleton, and
 * passes both to ItemProcessing. ItemProcessing cuts the bytes into consecutive fixed-size blocks,
 * one per parser item, and lets each item decode its slice. It gathers the numeric results by
 * block name into locals and then copies them into the matching DataItem. The four result holders
 * last as long as the instance, so each call refreshes only the holder for its endpoint and leaves
 * the other three unchanged.
 */
using System;
using IxsaZa.Model.Wirepas.Payload.DataItems;
using IxsaZa.Model.Wirepas.Parser;
using IxsaZa.Model.Wirepas.Tools;
namespace IxsaZa.Model.Wirepas.Payload
{
	/// <summary>
	/// Holds the latest decoded values for each diagnostic report type. One instance can be fed
	/// reports from different endpoints in turn, and each holder keeps what it last received.
	/// </summary>
	public class WirepasDiagnostics
	{
		/// <summary>
		/// The result holders are get-only and created once, so callers that keep a reference to a
		/// holder see later updates to its fields rather than a new object.
		/// </summary>
		public WirepasNodeDiagDataItem NodeDiagResults { get; } = new WirepasNodeDiagDataItem();
		public WirepasBootDiagDataItem BootDiagResults { get; } = new WirepasBootDiagDataItem();
		public WirepasTrafficDiagDataItem TrafficDiagResults { get; } = new WirepasTrafficDiagDataItem();
		public WirepasNeighbourDiagDataItem NeighbourDiagResults { get; } = new WirepasNeighbourDiagDataItem();

		/// <summary>
		/// Leaves every result holder in its freshly constructed state until update is called.
		/// </summary>
		public WirepasDiagnostics()
		{

		}

		/// <summary>
		/// Decodes at construction time. The bool from update is discarded, so a bad payload here
		/// only shows up as a console message and untouched result holders.
		/// </summary>
		public WirepasDiagnostics(String payload, UInt32 src_endpoint) => update(payload, src_endpoint);

		/// <summary>
		/// Walks the parser items in their defined order and reads each one's block from the
		/// payload at a running offset. It keeps only results that are non-null, carry a recognised
		/// block name and pass NumberConversion.IsNumber. Only the branch whose endpoint constant
		/// equals src_endpoint runs. The parser passed in must be the one update selected for that
		/// same endpoint, otherwise the block names will not match and all values stay 0.
		/// </summary>
		private void ItemProcessing(byte[] _ba, ParserBlock _parser, UInt32 src_endpoint)
		{
			// Byte offset into _ba where the next item's block starts. It is shared by whichever
			// report branch runs and starts at 0 for every call.
			int index = 0;
			/* Data Structure used to store result temporary */
			//Traffic report diagnostic
			uint access_cycles = 0;
			// All locals start at 0. A field whose item is missing from the parser, has a null
			// result or is not numeric is reported as 0, so 0 cannot be told apart from an absent
			// value.
			uint cluster_channel = 0;
			uint channel_reliability = 0;
			uint rx_amount = 0;
			uint tx_amount = 0;
			uint Aloha_Rx_ratio = 0;
			uint Reserved_Rx_success_ratio = 0;
			uint data_rx_ratio = 0;
			uint rx_duplicate_ratio = 0;
			uint CCA_success_ratio = 0;
			uint CB_MAC_load = 0;
			uint failed_unicast_ratio = 0;
			uint max_reserved_slot_usage = 0;
			uint average_reserved_slot_usage = 0;
			uint max_Aloha_slot_usage = 0;
			//Node diagnostic
			uint role = 0;
			uint voltage = 0;
			uint max_buffer_usage = 0;
			uint average_buffer_usage = 0;
			uint mem_alloc_fails = 0;
			uint normal_priority_buf_delay = 0;
			uint routers_in_neighborhood = 0;
			uint scans = 0;
			uint average_delay_from_sink_1 = 0;
			uint maximum_delay_from_sink_1 = 0;
			uint minimum_delay_from_sink_1 = 0;
			uint samples_received_1 = 0;
			uint average_delay_from_sink_2 = 0;
			uint maximum_delay_from_sink_2 = 0;
			uint minimum_delay_from_sink_2 = 0;
			uint samples_received_2 = 0;
			uint dropped_packets = 0;
			uint next_hop_address_1 = 0;
			uint sink_address = 0;
			uint cost_1 = 0;
			uint link_quality_1 = 0;
			uint next_hop_address_2 = 0;
			uint cost_2 = 0;
			uint link_quality_2 = 0;
			uint events = 0;
			uint duty_cycle = 0;
			uint antenna = 0;
			//Neighbour diagnostic
			uint address = 0;
			uint radio_power = 0;
			uint node_info = 0;
			uint RSSI = 0;
			//Boot diagnostic
			uint boot_count = 0;
			uint node_role = 0;
			uint sw_dev_version = 0;
			uint sw_main_version = 0;
			uint sw_minor_version = 0;
			uint sw_major_version = 0;
			uint scratchpad_equence = 0;
			uint hw_magic = 0;
			uint stack_profile = 0;
			uint otap_enabled = 0;
			uint boot_line_number = 0;
			uint file_hash = 0;
			uint stack_trace = 0;

			/* Payload processing following the parser definition */
			// TRAFFIC REPORT
			if (IxsaZaConstant.SOURCE_ENDPOINT_TRAFFIC_DIAGNOSTIC == src_endpoint)
			{
				// Item order must match the byte layout of the payload, because each item's
				// position is only the sum of the sizes of the items before it.
				foreach (var item in _parser.Items)
				{
					// A fresh array per item, sized to exactly that item's block, so updateData
					// sees only its own bytes.
					byte[] ba = new byte[item.blockSize];
					// If the payload holds fewer bytes than index plus blockSize, Buffer.BlockCopy
					// throws. The exception reaches update's catch before any result has been
					// written to TrafficDiagResults.
					Buffer.BlockCopy(_ba, index, ba, 0, item.blockSize); // copy the portion of payload needed to this process
					// item.result is read only after this call, so it reflects the bytes just
					// copied in.
					item.updateData(ba);
					// Worked example: block sizes 2, 1 and 4 give offsets 0, 2 and 3 and need at
					// least 7 bytes. Any bytes past the last block are ignored.
					index += item.blockSize;
					// The null check comes first and short-circuits, so IsNumber and toInt are
					// never reached for a null result. If two items share a block name, the later
					// one wins because every matching branch overwrites the local.
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_ACCESS_CYCLE)) && (NumberConversion.IsNumber(item.result)))
					{
						// Goes straight to uint without a 16-bit step, so the full converted value
						// is kept.
						access_cycles = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_CLUSTER_CHANNEL)) && (NumberConversion.IsNumber(item.result)))
					{
						// The UInt16 cast keeps only the low 16 bits in C#'s default unchecked
						// context. A converted value of 70000 becomes 70000 − 65536 = 4464 before
						// widening back to uint. The same applies to every other (UInt16) cast in
						// this method.
						cluster_channel = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_CHANNEL_RELIABILITY)) && (NumberConversion.IsNumber(item.result)))
					{
						channel_reliability = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_RX_AMOUNT)) && (NumberConversion.IsNumber(item.result)))
					{
						rx_amount = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_TX_AMOUNT)) && (NumberConversion.IsNumber(item.result)))
					{
						tx_amount = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_ALOHA_RX_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						Aloha_Rx_ratio = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_RESERVED_RX_SUCCESS_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						Reserved_Rx_success_ratio = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_DATA_RX_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						data_rx_ratio = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_RX_DUPLICATE_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						rx_duplicate_ratio = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_CCA_SUCCESS_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						CCA_success_ratio = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_CB_MAC_LOAD)) && (NumberConversion.IsNumber(item.result)))
					{
						CB_MAC_load = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_FAILED_UNICAST_RATIO)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast through UInt32 rather than UInt16, so values above 65535 are kept
						// here.
						failed_unicast_ratio = (UInt32)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_MAX_RESERVED_SLOT_USAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						max_reserved_slot_usage = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_AVERAGE_RESERVED_SLOT_USAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						average_reserved_slot_usage = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_TRAFFIC_MAX_ALOHA_SLOT_USAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						max_Aloha_slot_usage = (UInt16)NumberConversion.toInt(item.result);
					}
				}
				// The write-back happens only after the loop has finished. A short payload that
				// throws inside the loop therefore leaves TrafficDiagResults exactly as it was
				// before the call.
				TrafficDiagResults.Access_cycles = access_cycles;
				TrafficDiagResults.Cluster_channel = cluster_channel;
				TrafficDiagResults.Channel_reliability = channel_reliability;
				TrafficDiagResults.Rx_amount = rx_amount;
				TrafficDiagResults.Tx_amount = tx_amount;
				TrafficDiagResults.Aloha_Rx_ratio = Aloha_Rx_ratio;
				TrafficDiagResults.Reserved_Rx_success_ratio = Reserved_Rx_success_ratio;
				TrafficDiagResults.Data_rx_ratio = data_rx_ratio;
				TrafficDiagResults.Rx_duplicate_ratio = rx_duplicate_ratio;
				TrafficDiagResults.CCA_success_ratio = CCA_success_ratio;
				TrafficDiagResults.CB_MAC_load = CB_MAC_load;
				TrafficDiagResults.Failed_unicast_ratio = failed_unicast_ratio;
				TrafficDiagResults.Max_reserved_slot_usage = max_reserved_slot_usage;
				TrafficDiagResults.Average_reserved_slot_usage = average_reserved_slot_usage;
				TrafficDiagResults.Max_aloha_slot_usage = max_Aloha_slot_usage;
			}

			//NODE REPORT
			if (IxsaZaConstant.SOURCE_ENDPOINT_NODE_DIAGNOSTIC == src_endpoint)
			{
				// Same slicing scheme as the traffic branch, driven by the node parser's items and
				// key names.
				foreach (var item in _parser.Items)
				{
					byte[] ba = new byte[item.blockSize];
					Buffer.BlockCopy(_ba, index, ba, 0, item.blockSize); // copy the portion of payload needed to this process
					item.updateData(ba);
					index += item.blockSize;
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_ACCESS_CYCLE)) && (NumberConversion.IsNumber(item.result)))
					{
						// Reuses the access_cycles local but matches the node-specific key, so the
						// value comes from the node payload layout.
						access_cycles = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_ROLE)) && (NumberConversion.IsNumber(item.result)))
					{
						role = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_VOLTAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						voltage = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MAX_BUFFER_USAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						max_buffer_usage = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_AVERAGE_BUFFER_USAGE)) && (NumberConversion.IsNumber(item.result)))
					{
						average_buffer_usage = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MEM_ALLOC_FAILS)) && (NumberConversion.IsNumber(item.result)))
					{
						mem_alloc_fails = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_NORMAL_PRIORITY_BUF_DELAY)) && (NumberConversion.IsNumber(item.result)))
					{
						normal_priority_buf_delay = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_ROUTER_IN_NEIGHBOURGOOD)) && (NumberConversion.IsNumber(item.result)))
					{
						routers_in_neighborhood = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_SCANS)) && (NumberConversion.IsNumber(item.result)))
					{
						scans = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_AVERAGE_DELAY_FROM_SINK_1)) && (NumberConversion.IsNumber(item.result)))
					{
						average_delay_from_sink_1 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MAXIMUM_DELAY_FROM_SINC_1)) && (NumberConversion.IsNumber(item.result)))
					{
						maximum_delay_from_sink_1 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MINIMUM_DELAY_FROM_SINC_1)) && (NumberConversion.IsNumber(item.result)))
					{
						minimum_delay_from_sink_1 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_SAMPLES_RECEIVED_1)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast straight to uint, so the full converted value is kept, while the
						// matching field for the second sink goes through UInt16.
						samples_received_1 = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_AVERAGE_DELAY_FROM_SINC_2)) && (NumberConversion.IsNumber(item.result)))
					{
						average_delay_from_sink_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MAXIMUM_DELAY_FROM_SINC_2)) && (NumberConversion.IsNumber(item.result)))
					{
						maximum_delay_from_sink_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_MINIMUM_DELAY_FROM_SINC_2)) && (NumberConversion.IsNumber(item.result)))
					{
						minimum_delay_from_sink_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_SAMPLES_RECEIVED_2)) && (NumberConversion.IsNumber(item.result)))
					{
						samples_received_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_DROPPED_PACKETS)) && (NumberConversion.IsNumber(item.result)))
					{
						dropped_packets = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_NEXT_HOP_ADDRESS_1)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast straight to uint and kept at full width, unlike next_hop_address_2,
						// which passes through UInt16.
						next_hop_address_1 = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_SINC_ADDRESS)) && (NumberConversion.IsNumber(item.result)))
					{
						sink_address = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_COST_1)) && (NumberConversion.IsNumber(item.result)))
					{
						cost_1 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_LINK_QUALITY_1)) && (NumberConversion.IsNumber(item.result)))
					{
						link_quality_1 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_NEXT_HOP_ADDRESS_2)) && (NumberConversion.IsNumber(item.result)))
					{
						// Passes through UInt16, so only the low 16 bits of the converted value
						// survive.
						next_hop_address_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_COST_2)) && (NumberConversion.IsNumber(item.result)))
					{
						cost_2 = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_LINK_QUALITY_2)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast straight to uint, whereas link_quality_1 goes through UInt16.
						link_quality_2 = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_EVENTS)) && (NumberConversion.IsNumber(item.result)))
					{
						events = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_DUTY_CYCLE)) && (NumberConversion.IsNumber(item.result)))
					{
						duty_cycle = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NODE_ANTENNA)) && (NumberConversion.IsNumber(item.result)))
					{
						antenna = (UInt16)NumberConversion.toInt(item.result);
					}
				}
				// As in the traffic branch, NodeDiagResults changes only if the whole loop
				// completed without an exception.
				NodeDiagResults.Access_cycles = access_cycles;
				NodeDiagResults.Role = role;
				NodeDiagResults.Voltage = voltage;
				NodeDiagResults.Max_buffer_usage = max_buffer_usage;
				NodeDiagResults.Average_buffer_usage = average_buffer_usage;
				NodeDiagResults.Mem_alloc_fails = mem_alloc_fails;
				NodeDiagResults.Normal_Priority_buf_delay = normal_priority_buf_delay;
				NodeDiagResults.Routers_in_neighborhood = routers_in_neighborhood;
				NodeDiagResults.Scans = scans;
				NodeDiagResults.Average_Delay_from_sink_1 = average_delay_from_sink_1;
				NodeDiagResults.MaximumDelay_from_sink_1 = maximum_delay_from_sink_1;
				NodeDiagResults.Minimum_Delay_from_sink_1 = minimum_delay_from_sink_1;
				NodeDiagResults.Samples_received_1 = samples_received_1;
				NodeDiagResults.Average_Delay_from_sink_2 = average_delay_from_sink_2;
				NodeDiagResults.Maximum_Delay_from_sink_2 = maximum_delay_from_sink_2;
				NodeDiagResults.Minimum_Delay_from_sink_2 = minimum_delay_from_sink_2;
				NodeDiagResults.Samples_received_2 = samples_received_2;
				NodeDiagResults.Dropped_packets = dropped_packets;
				NodeDiagResults.Sink_Address = sink_address;
				NodeDiagResults.Next_hop_address_1= next_hop_address_1;
				NodeDiagResults.Cost_1 = cost_1;
				NodeDiagResults.Link_quality_1 = link_quality_1;
				NodeDiagResults.Next_hop_address_2 = next_hop_address_2;
				NodeDiagResults.Cost_2 = cost_2;
				NodeDiagResults.Link_quality_2 = link_quality_2;
				NodeDiagResults.Events = events;
				NodeDiagResults.Duty_cycle = duty_cycle;
				NodeDiagResults.Antenna = antenna;
			}

			// NEIGHBOUR REPORT
			if (IxsaZaConstant.SOURCE_ENDPOINT_NEIGHTBOUR_DIAGNOSTIC == src_endpoint)
			{
				// The neighbour parser defines a single neighbour entry per payload here. Its
				// address, channel, power, info and RSSI come from consecutive blocks in item
				// order.
				foreach (var item in _parser.Items)
				{
					byte[] ba = new byte[item.blockSize];
					Buffer.BlockCopy(_ba, index, ba, 0, item.blockSize); // copy the portion of payload needed to this process
					item.updateData(ba);
					index += item.blockSize;
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NEIGHBOUR_ADDRESS)) && (NumberConversion.IsNumber(item.result)))
					{
						address = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NEIGHBOUR_CLUSTERCHANNEL)) && (NumberConversion.IsNumber(item.result)))
					{
						// Shares the cluster_channel local declared for traffic but matches the
						// neighbour key, so it is filled from the neighbour layout.
						cluster_channel = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NEIGHBOUR_RATIO_POWER)) && (NumberConversion.IsNumber(item.result)))
					{
						radio_power = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NEIGHBOUR_NODE_INFO)) && (NumberConversion.IsNumber(item.result)))
					{
						node_info = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_NEIGHBOUR_RSSI)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast through UInt16, so the stored RSSI is the low 16 bits of whatever
						// NumberConversion.toInt returns for this block.
						RSSI = (UInt16)NumberConversion.toInt(item.result);
					}
				}
				// Written only once the neighbour loop has consumed every item without an
				// exception.
				NeighbourDiagResults.Address = address;
				NeighbourDiagResults.Cluster_channel = cluster_channel;
				NeighbourDiagResults.Radio_power = radio_power;
				NeighbourDiagResults.Node_info = node_info;
				NeighbourDiagResults.RSSI = RSSI;
			}

			// BOOT REPORT
			if (IxsaZaConstant.SOURCE_ENDPOINT_BOOT_DIAGNOSTIC == src_endpoint)
			{
				// Boot report items are decoded in the same offset-driven way, with index starting
				// at 0 for this call.
				foreach (var item in _parser.Items)
				{
					byte[] ba = new byte[item.blockSize];
					Buffer.BlockCopy(_ba, index, ba, 0, item.blockSize); // copy the portion of payload needed to this process
					item.updateData(ba);
					index += item.blockSize;
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_BOOT_COUNT)) && (NumberConversion.IsNumber(item.result)))
					{
						// Kept at full uint width with no 16-bit step.
						boot_count = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_NODE_ROLE)) && (NumberConversion.IsNumber(item.result)))
					{
						node_role = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_SW_DEV_VERSION)) && (NumberConversion.IsNumber(item.result)))
					{
						sw_dev_version = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_SW_MAIN_VERSION)) && (NumberConversion.IsNumber(item.result)))
					{
						sw_main_version = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_SW_MINOR_VERSION)) && (NumberConversion.IsNumber(item.result)))
					{
						sw_minor_version = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_SW_MAJOR_VERSION)) && (NumberConversion.IsNumber(item.result)))
					{
						sw_major_version = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_SCRATCHPAD_SEQUENCE)) && (NumberConversion.IsNumber(item.result)))
					{
						scratchpad_equence = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_HW_MAGIC)) && (NumberConversion.IsNumber(item.result)))
					{
						hw_magic = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_STACK_PROFILES)) && (NumberConversion.IsNumber(item.result)))
					{
						stack_profile = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_OTAP_ENABLED)) && (NumberConversion.IsNumber(item.result)))
					{
						otap_enabled = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_BOOT_LINE_NUMBER)) && (NumberConversion.IsNumber(item.result)))
					{
						boot_line_number = (UInt16)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_FILE_HASH)) && (NumberConversion.IsNumber(item.result)))
					{
						// Cast straight to uint, so a hash value above 65535 is kept whole, unlike
						// most boot fields.
						file_hash = (uint)NumberConversion.toInt(item.result);
					}
					if ((item.result != null) && (item.blockName.Equals(ParserFactory.KEY_BOOT_STACK_TRACE)) && (NumberConversion.IsNumber(item.result)))
					{
						stack_trace = (UInt16)NumberConversion.toInt(item.result);
					}
				}
				// BootDiagResults is refreshed as a whole from the locals. A boot field that was
				// absent or non-numeric in this payload is overwritten with 0 rather than keeping
				// its earlier value.
				BootDiagResults.boot_count = boot_count;
				BootDiagResults.node_role = node_role;
				BootDiagResults.sw_dev_version = sw_dev_version;
				BootDiagResults.sw_main_version = sw_main_version;
				BootDiagResults.sw_minor_version = sw_minor_version;
				BootDiagResults.sw_major_version = sw_major_version;
				BootDiagResults.scratchpad_equence = scratchpad_equence;
				BootDiagResults.hw_magic = hw_magic;
				BootDiagResults.stack_profile = stack_profile;
				BootDiagResults.otap_enabled = otap_enabled;
				BootDiagResults.boot_line_number = boot_line_number;
				BootDiagResults.file_hash = file_hash;
				BootDiagResults.stack_trace = stack_trace;
			}
		}

		/// <summary>
		/// Returns false only when an exception was thrown while decoding or slicing. It returns
		/// true for a null payload, for an endpoint that matches none of the four diagnostics, and
		/// for a payload that was parsed, even if some fields came out as 0.
		/// </summary>
		public bool update(string payload, uint src_endpoint)
		{
			// One try block covers Base64 decoding, parser lookup and block slicing, so any of
			// them failing takes the same false path.
			try
			{
				// A null payload skips all work and falls through to return true, leaving every
				// result holder untouched.
				if (payload != null)
				{
					// Convert.FromBase64String throws FormatException for input that is not valid
					// Base64, which is caught below.
					byte[] ba = Convert.FromBase64String(payload);
					// Stays null when src_endpoint matches none of the four diagnostic endpoints.
					// That case is then silently ignored.
					ParserBlock p = null;
					// selecting the parser based on the source endpoint
					if (IxsaZaConstant.SOURCE_ENDPOINT_TRAFFIC_DIAGNOSTIC == src_endpoint)
					{
						// The parser comes from the ParserFactory singleton, and ItemProcessing
						// calls updateData on its items for every payload decoded.
						p = ParserFactory.getInstance().getTrafficDiagnostics();
					}
					else if (IxsaZaConstant.SOURCE_ENDPOINT_NEIGHTBOUR_DIAGNOSTIC == src_endpoint)
					{
						p = ParserFactory.getInstance().getNeighbourDiagnostics();
					}
					else if (IxsaZaConstant.SOURCE_ENDPOINT_NODE_DIAGNOSTIC == src_endpoint)
					{
						p = ParserFactory.getInstance().getNodeDiagnostics();
					}
					else if (IxsaZaConstant.SOURCE_ENDPOINT_BOOT_DIAGNOSTIC == src_endpoint)
					{
						p = ParserFactory.getInstance().getBootDiagnostics();
					}
					// Do not bother if the endpoint does not match
					if (p != null)
					{
						// src_endpoint is passed again so ItemProcessing runs the branch that
						// matches the parser chosen above.
						ItemProcessing(ba, p, src_endpoint);
					}
				};
			}
			catch (Exception ex)
			{
				// The error surfaces only as its message on the console, and no result holder is
				// cleared.
				Console.WriteLine(ex.Message);
				// The result holder for this endpoint keeps its previous values, because the
				// write-back in ItemProcessing happens only after a complete pass.
				return false;
			}
			// Reached after a successful parse and also after the null-payload and
			// unknown-endpoint skips, so true means nothing threw rather than that data was
			// stored.
			return true;
		}
	}
}
